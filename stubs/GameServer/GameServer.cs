// Stand-in for the game's server: an HttpListener on 127.0.0.1 answering the game's requests under
// /api/c/i/ and /config. Its database is server.json in the save folder, one record per deviceId,
// read at each request, so an operator may set a user's status or add a withdraw result there.
// It ignores sign (it holds no private key). Every reply is {code, message, data}.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using LitJson;

public class GameServer
{
    public class Packet
    {
        public string reId;
        public string reCode;
        public int point;
        public int stage;
    }

    public class WithdrawResult
    {
        public int amount;
        public int code;
    }

    public class Account
    {
        public int status;
        public string secretData;
        public int point;
        public int remainCount = 10;
        public long regTimestamp;
        public string realNameType;
        public string realName;
        public string idCard;
        public string wechatAccount;
        public bool noviceItemUsed;
        public List<Packet> packets = new List<Packet>();
        public List<WithdrawResult> cwr = new List<WithdrawResult>();
        public List<string> ads = new List<string>();
    }

    public class State
    {
        public Dictionary<string, Account> users = new Dictionary<string, Account>();
    }

    private static readonly (string itemId, int point, bool novice)[] _items =
    {
        ("novice", 300, true), ("cw10", 10000, false), ("cw20", 20000, false), ("cw50", 50000, false),
    };

    private HttpListener _listener;
    private string _stateFile;
    private object _lock = new object();

    public string baseUrl;

    /// <summary>
    /// Added to the server's clock; tests set it to put the phone's clock off.
    /// </summary>
    public long clockOffsetMs;

    public GameServer(string saveDir)
    {
        _stateFile = Path.Combine(saveDir, "server.json");
    }

    public void start()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        baseUrl = "http://127.0.0.1:" + port + "/";
        _listener = new HttpListener();
        _listener.Prefixes.Add(baseUrl);
        _listener.Start();
        Task.Run(serve);
    }

    public void stop()
    {
        _listener.Close();
    }

    /// <summary>
    /// Points the game's hosts at this server.
    /// </summary>
    public void pointGameAtServer()
    {
        Constants.HOST_PRODUCT = baseUrl + "api/c/i/";
        Constants.HOST_TEST = baseUrl + "api/c/i/";
        Constants.HTTP_GAMEDATA = baseUrl + "config?conf=app&alias=blockandroid&pkg_ver=${pkg_ver}";
    }

    public State load()
    {
        return File.Exists(_stateFile) ? JsonMapper.ToObject<State>(File.ReadAllText(_stateFile)) : new State();
    }

    public void save(State state)
    {
        File.WriteAllText(_stateFile + ".new", JsonMapper.ToJson(state));
        File.Move(_stateFile + ".new", _stateFile, true);
    }

    private async Task serve()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await _listener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            try
            {
                answer(context);
            }
            catch (Exception e)
            {
                send(context, 500, "text/plain", Encoding.UTF8.GetBytes(e.ToString()));
            }
        }
    }

    private void answer(HttpListenerContext context)
    {
        string path = context.Request.Url.AbsolutePath;
        string folder = AppContext.BaseDirectory;
        if (path == "/config")
        {
            send(context, 200, "application/json", File.ReadAllBytes(Path.Combine(folder, "GameServer", "config.json")));
            return;
        }
        if (path == "/avatar.png")
        {
            send(context, 200, "image/png", File.ReadAllBytes(Path.Combine(folder, "GameServer", "avatar.png")));
            return;
        }
        if (!path.StartsWith("/api/c/i/"))
        {
            send(context, 404, "text/plain", new byte[0]);
            return;
        }
        NameValueCollection form = HttpUtility.ParseQueryString(context.Request.Url.Query);
        if (context.Request.HttpMethod == "POST")
        {
            using StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8);
            form.Add(HttpUtility.ParseQueryString(reader.ReadToEnd()));
        }
        string reply;
        lock (_lock)
        {
            State state = load();
            reply = handle(path.Substring("/api/c/i/".Length), form, state);
            save(state);
        }
        send(context, 200, "application/json", Encoding.UTF8.GetBytes(reply));
    }

    private void send(HttpListenerContext context, int status, string type, byte[] body)
    {
        context.Response.StatusCode = status;
        context.Response.ContentType = type;
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }

    private long now()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + clockOffsetMs;
    }

    private string handle(string route, NameValueCollection form, State state)
    {
        string deviceId = form["deviceId"];
        if (string.IsNullOrEmpty(deviceId))
        {
            return reply(400, "缺少设备号", null);
        }
        if (!state.users.TryGetValue(deviceId, out Account user))
        {
            user = new Account { regTimestamp = now() };
            user.packets.Add(new Packet { reId = Guid.NewGuid().ToString("N"), reCode = "novice", point = 500 });
            state.users[deviceId] = user;
        }
        switch (route)
        {
            case "v1/user/secret-key":
                user.secretData = form["secretData"];
                return reply(0, "ok", null);
            case "v1/user/info":
                long timestamp;
                long.TryParse(form["timestamp"], out timestamp);
                if (Math.Abs(now() - timestamp) > 10 * 60 * 1000)
                {
                    return reply(102, "本地时间异常", null);
                }
                if (user.status != 0)
                {
                    return reply(user.status, "账号异常", null);
                }
                string info = reply(0, "ok", userData(user));
                user.cwr.Clear();
                return info;
            case "v1/re/daily":
                return reply(0, "ok", user.packets.Where(p => p.reCode == "novice").Select(p => packetData(p, user)).ToList());
            case "v1/re/stage":
                int stage;
                int.TryParse(form["stage"], out stage);
                List<Dictionary<string, object>> stagePackets = new List<Dictionary<string, object>>();
                if (user.remainCount > 0)
                {
                    foreach (string kind in new[] { "gamePass", "inGame" })
                    {
                        Packet packet = user.packets.FirstOrDefault(p => p.reCode == kind && p.stage == stage);
                        if (packet == null)
                        {
                            packet = new Packet { reId = Guid.NewGuid().ToString("N"), reCode = kind, stage = stage, point = (kind == "gamePass" ? 200 : 100) + stage * 10 };
                            user.packets.Add(packet);
                        }
                        stagePackets.Add(packetData(packet, user));
                    }
                }
                return reply(0, "ok", stagePackets);
            case "v1/re/daily/r":
                return claim(user, form["reId"], "novice", 1, false);
            case "v1/re/stage/gp/rv":
                return claim(user, form["reId"], "gamePass", 1, true);
            case "v1/re/stage/ig/r":
                return claim(user, form["reId"], "inGame", 1, true);
            case "v1/re/stage/ig/rv":
                return claim(user, form["reId"], "inGame", 2, true);
            case "v1/re/share/r":
                return claim(user, form["reId"], "share", 1, false);
            case "v1/share/text":
                Packet share = new Packet { reId = Guid.NewGuid().ToString("N"), reCode = "share", point = 100 };
                user.packets.Add(share);
                return reply(0, "ok", new Dictionary<string, object> { { "reInfo", packetData(share, user) }, { "text", "快来和我一起消方块领红包！" } });
            case "v1/user/cw/item-info":
                return reply(0, "ok", new Dictionary<string, object> { { "point", user.point }, { "cwItems", _items.Select(i => itemData(i, user)).ToList() } });
            case "v1/user/cw/apply":
                return apply(user, form["itemId"]);
            case "v1/user/bind/realname":
                if (string.IsNullOrEmpty(form["name"]) || !validIdCard(form["idCard"]))
                {
                    return reply(410, "身份信息有误", null);
                }
                user.realName = form["name"];
                user.idCard = form["idCard"];
                user.realNameType = "normal";
                return reply(0, "ok", userData(user));
            case "v1/user/bind/wechat":
                string code = form["code"];
                if (string.IsNullOrEmpty(code))
                {
                    return reply(403, "获取微信授权失败", null);
                }
                if (user.wechatAccount != null)
                {
                    return reply(405, "账号已绑定微信", null);
                }
                string account = code.Split(':')[0];
                if (state.users.Values.Any(u => u != user && u.wechatAccount == account))
                {
                    return reply(402, "微信已绑定其他账号", null);
                }
                user.wechatAccount = account;
                return reply(0, "ok", userData(user));
            case "v1/ad/fs":
            case "v1/ad/ge":
            case "v1/ad/native":
                user.ads.Add(route.Substring("v1/ad/".Length) + " " + form["sceneCode"]);
                return reply(0, "ok", userData(user));
        }
        return reply(404, "未知接口", null);
    }

    private string claim(Account user, string reId, string reCode, int times, bool stageCount)
    {
        Packet packet = user.packets.FirstOrDefault(p => p.reId == reId && p.reCode == reCode);
        if (packet == null)
        {
            return reply(404, "红包不存在或已领取", null);
        }
        user.packets.Remove(packet);
        user.point += packet.point * times;
        if (stageCount)
        {
            user.remainCount--;
        }
        return reply(0, "ok", userData(user));
    }

    private string apply(Account user, string itemId)
    {
        var item = _items.FirstOrDefault(i => i.itemId == itemId);
        if (item.itemId == null)
        {
            return reply(404, "提现档位不存在", null);
        }
        if (user.point < item.point)
        {
            return reply(411, "余额不足", null);
        }
        if (user.realNameType != "normal")
        {
            return reply(412, "请先绑定身份信息", null);
        }
        if (user.wechatAccount == null)
        {
            return reply(413, "请先绑定微信", null);
        }
        if (item.novice && user.noviceItemUsed)
        {
            return reply(414, "新手提现只能使用一次", null);
        }
        user.noviceItemUsed |= item.novice;
        user.point -= item.point;
        user.cwr.Add(new WithdrawResult { amount = item.point, code = 0 });
        return reply(0, "ok", userData(user));
    }

    /// <summary>
    /// An 18-character ID number whose last character is its check digit.
    /// </summary>
    public static bool validIdCard(string id)
    {
        if (id == null || id.Length != 18 || !id.Take(17).All(char.IsDigit))
        {
            return false;
        }
        int[] weights = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };
        int sum = 0;
        for (int i = 0; i < 17; i++)
        {
            sum += (id[i] - '0') * weights[i];
        }
        return "10X98765432"[sum % 11] == char.ToUpper(id[17]);
    }

    private Dictionary<string, object> userData(Account user)
    {
        Dictionary<string, object> data = new Dictionary<string, object>
        {
            { "point", user.point },
            { "remainCount", user.remainCount },
            { "regTimestamp", user.regTimestamp },
            { "realNameType", user.realNameType },
            { "cwr", user.cwr.Select(r => new Dictionary<string, object> { { "amount", r.amount }, { "code", r.code } }).ToList() },
        };
        if (user.wechatAccount != null)
        {
            string avatar = baseUrl + "avatar.png";
            data["headimgurl"] = avatar;
            data["wechatInfo"] = new Dictionary<string, object> { { "nickname", user.wechatAccount }, { "headimgurl", avatar } };
        }
        return data;
    }

    private static Dictionary<string, object> packetData(Packet packet, Account user)
    {
        return new Dictionary<string, object> { { "reId", packet.reId }, { "reCode", packet.reCode }, { "point", packet.point }, { "remainCount", user.remainCount } };
    }

    private static Dictionary<string, object> itemData((string itemId, int point, bool novice) item, Account user)
    {
        return new Dictionary<string, object> { { "itemId", item.itemId }, { "point", item.point }, { "flagNovice", item.novice }, { "canUse", !(item.novice && user.noviceItemUsed) } };
    }

    private static string reply(int code, string message, object data)
    {
        return JsonMapper.ToJson(new Dictionary<string, object> { { "code", code }, { "message", message }, { "data", data } });
    }
}
