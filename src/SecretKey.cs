/*
 * Plain field holder for a device id, secret key, resend strategy and timestamp.
 */
using UnityEngine;

public class SecretKey
{
    public string device_id;

    public string secret_key;

    public string re_send_strategy;

    public string timestamp;
}
