/*
 * Encrypts a string with the RSA public key held in Constants.RSA_KEY and returns it as Base64
 * text; getSecretKey converts, encrypts, encodes and logs in that order.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public class AESUtils
{
    public static byte[] RSAEncrypt(string publickey,
            byte[] data)
    {
        var rsa = new RSACryptoServiceProvider();
        rsa.FromXmlString(publickey);
        // false selects PKCS#1 v1.5 padding instead of OAEP.
        return rsa.Encrypt(data, false);
    }

    public static string Base64Encode(byte[] buffer)
    {
        return Convert.ToBase64String(buffer);
    }

    public static string getSecretKey(string param)
    {
        byte[] paramBytes = Encoding.Default.GetBytes(param);
        string result = Base64Encode(RSAEncrypt(Constants.RSA_KEY, paramBytes));
        LogUtils.Log("getSecretKey Result:" + result);
        return result;
    }
}
