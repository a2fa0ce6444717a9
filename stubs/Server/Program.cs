// Stand-in for the app's backend, the sign-in service at AppConfiguration.ApiUrl, which can't be had here.
// Plain: state is in memory and every answer is computed from what the app sent, except the fixed ones: the
// quota (1 GiB) and the country lists, read from countries.json. Accounts come only from activation, which
// creates the account and is reached only behind the licence check; the licence look-ups always refuse.
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder(args);
var urls = (builder.Configuration["urls"] ?? "http://127.0.0.1:5080").Split(';', StringSplitOptions.RemoveEmptyEntries);
if (urls.Any(u => !Uri.TryCreate(u, UriKind.Absolute, out var uri) || !uri.IsLoopback))
    throw new InvalidOperationException("The server stand-in listens on loopback only, not on " + string.Join(';', urls));
builder.WebHost.UseUrls(urls);
// The app reads replies with Newtonsoft, so PascalCase names as its models declare them.
builder.Services.ConfigureHttpJsonOptions(o =>
{
    o.SerializerOptions.PropertyNamingPolicy = null;
    o.SerializerOptions.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
});
var app = builder.Build();

const long Quota = 1L << 30;
const string SessionGone = "The login session is not valid or has expired.";
var gate = new object();
var users = new Dictionary<string, User>();
var sessions = new Dictionary<string, Session>();
var recoveries = new Dictionary<string, Recovery>();             // user id -> recovery challenge
var devices = new Dictionary<string, string>();                  // device id -> user id
var photos = new Dictionary<string, byte[]>();                   // user id -> image bytes
var approvals = new HashSet<Guid>();                             // external-login codes used
var usedLicences = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
var jwtKey = RandomNumberGenerator.GetBytes(32);
var countries = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "countries.json"))).AsObject();

#region Login: begin (E1), password (E2), finish (E3)

// Auth errors travel as 200 with a non-zero AuthStatus: LoginService reads them without Handle().
app.MapGet("/api/auth/begin", (string u, string d) =>
{
    lock (gate)
    {
        if (ByEmail(u) is not { } user) return AuthFail(-1, "Error_AuthSessionUserNotFound");
        var key = Guid.NewGuid().ToString("N");
        var challenge = RandomNumberGenerator.GetBytes(32);
        sessions[key] = new Session { Key = key, UserId = user.Id, DeviceId = d ?? "", Challenge = challenge };
        return Results.Json(new { AuthStatus = 0, Message = (string)null, AuthSessionKey = key, Challenge = B64(Encrypt(user.Certificate, challenge)), PasswordSalt = B64(user.PasswordSalt) });
    }
});

app.MapGet("/api/auth/{key}", (string key, string p) =>
{
    lock (gate)
    {
        if (Pending(key, 0) is not { } s) return AuthFail(-4, SessionGone);
        var user = users[s.UserId];
        if (!Same(FromB64(p), user.Password))
        {
            sessions.Remove(key);
            return AuthFail(-2, "Error_AuthSessionInvalidPassword");
        }
        s.Step = 1;
        return Results.Json(new { AuthStatus = 0, Message = (string)null, LoggedUserKey = user.Id, PrivateKey = B64(user.PrivateKey), PrivateSalt = B64(user.PrivateKeySalt), PublicKey = B64(user.Certificate) });
    }
});

app.MapGet("/api/auth/finish/{key}", (string key, string c, string o) =>
{
    lock (gate)
    {
        if (Pending(key, 1) is not { } s) return AuthFail(-4, SessionGone);
        if (!Same(FromB64(c), s.Challenge))
        {
            sessions.Remove(key);
            return AuthFail(-3, "The answer to the login challenge is not valid.");
        }
        var user = users[s.UserId];
        // The same key as begin: renewal keeps begin's key, LoginService keeps finish's.
        s.Step = 2;
        if (bool.TryParse(o, out var removeOthers) && removeOthers)
            foreach (var id in devices.Where(x => x.Value == user.Id && x.Key != s.DeviceId).Select(x => x.Key).ToList())
                devices.Remove(id);
        var (token, refresh) = Tokens(user.Id);
        return Results.Json(new { AuthStatus = 0, Message = (string)null, AuthSessionKey = key, Token = token, RefreshToken = refresh });
    }
});

#endregion

#region Account: profile (E6), usage (E7), update (E12), photo (E13-E15), password (E23)

app.MapGet("/api/client/{userKey}", (string userKey, HttpRequest r) =>
{
    lock (gate)
    {
        if (Caller(r) is not { } c) return Unauthorised();
        var u = c.User;
        if (u.Id != userKey) return Problem(403, "UserKey", "The profile asked for is not the caller's.");
        // CertificateSerialNumber is the user id: the photo key and the id recovery files are made with.
        return Results.Json(new { Company = (string)null, CertificateSerialNumber = u.Id, u.Name, u.Email, Quota, UsageQuota = Used(u) });
    }
});

app.MapGet("/api/client/usagesummary", (HttpRequest r) =>
{
    lock (gate)
        return Caller(r) is { } c ? Results.Json(new { Storage = new { Total = Quota, Itens = new[] { new { Used = Used(c.User) } } } }) : Unauthorised();
});

app.MapPost("/api/client/update", async (HttpRequest r) =>
{
    var b = await Body(r);
    lock (gate)
    {
        if (Caller(r) is not { } c) return Unauthorised();
        string name = Str(b?["Name"]), email = Str(b?["Email"]);
        // MyAccountService looks for this text in a 400's body.
        if (!string.IsNullOrWhiteSpace(email) && ByEmail(email) is { } other && other != c.User)
            return Problem(400, "Email", "the email is already in use");
        if (!string.IsNullOrWhiteSpace(name)) c.User.Name = name;
        if (!string.IsNullOrWhiteSpace(email)) c.User.Email = email;
        return Results.NoContent();
    }
});

// The app sends the image file's raw bytes with no content type.
app.MapPost("/api/client/photo/upload", async (HttpRequest r) =>
{
    var ms = new MemoryStream();
    await r.Body.CopyToAsync(ms);
    lock (gate)
    {
        if (Caller(r) is not { } c) return Unauthorised();
        if (ms.Length == 0) return Problem(400, "Photo", "The photo is empty.");
        photos[c.User.Id] = ms.ToArray();
        return Results.NoContent();
    }
});

app.MapPost("/api/client/photo/delete", (HttpRequest r) =>
{
    lock (gate)
    {
        if (Caller(r) is not { } c) return Unauthorised();
        photos.Remove(c.User.Id);
        return Results.NoContent();
    }
});

// The image loader fetches this itself, without the app's headers.
app.MapGet("/api/client/photo", (string r) =>
{
    lock (gate)
    {
        if (r == null || !photos.TryGetValue(r, out var image)) return Problem(404, "Photo", "No photo.");
        var type = image is [0x89, 0x50, ..] ? "image/png" : image is [0xFF, 0xD8, ..] ? "image/jpeg" : image is [0x47, 0x49, ..] ? "image/gif" : "application/octet-stream";
        return Results.File(image, type);
    }
});

app.MapPost("/api/user/changecurrentpassword", async (HttpRequest r, string password) =>
{
    var b = await Body(r);
    lock (gate)
    {
        if (Caller(r) is not { } c) return Unauthorised();
        if (!Same(FromB64(password), c.User.Password)) return Problem(400, "Password", "The current password is not valid.");
        // The salts stay: the app derives the new values with the ones it holds.
        return SetPassword(c.User, b) ?? Results.NoContent();
    }
});

#endregion

#region Devices (E8, E10) and external-login approval (E11)

app.MapPost("/api/devices", async (HttpRequest r) =>
{
    var b = await Body(r);
    lock (gate)
    {
        if (Caller(r) is not { } c) return Unauthorised();
        var id = Str(b?["deviceId"]) ?? Str(b?["machine"]);
        if (string.IsNullOrEmpty(id) || id != c.Session.DeviceId) return Problem(400, "DeviceId", "The device id is missing or is not the caller's.");
        var others = devices.Where(x => x.Value == c.User.Id && x.Key != id).Select(x => x.Key).ToList();
        // LoginService looks for this key; overrideRegister takes the registration over.
        if (others.Count > 0 && !(b?["overrideRegister"] is JsonValue v && v.TryGetValue(out bool take) && take))
            return Problem(400, "UserAlreadyHasDeviceRegistered", "The user already has another device registered.");
        others.ForEach(x => devices.Remove(x));
        devices[id] = c.User.Id;
        return Results.NoContent();
    }
});

// Logout: the device goes and so does the session that asked.
app.MapDelete("/api/devices/{id}", (string id, HttpRequest r) =>
{
    lock (gate)
    {
        if (Caller(r) is not { } c) return Unauthorised();
        sessions.Remove(c.Session.Key);
        return devices.TryGetValue(id, out var userId) && userId == c.User.Id && devices.Remove(id)
            ? Results.NoContent() : Problem(404, "DeviceId", "The device is not registered.");
    }
});

app.MapPost("/api/auth/external/authorize", async (HttpRequest r) =>
{
    var b = await Body(r);
    lock (gate)
    {
        if (Caller(r) is not { } c) return Unauthorised();
        if (!Guid.TryParse(Str(b?["code"]), out var code)) return Problem(400, "Code", "The code is not an external-login code.");
        if (!approvals.Add(code)) return Problem(400, "Code", "The code has already been used.");
        app.Logger.LogInformation("External login {Code} approved by {UserId}", code, c.User.Id);
        return Results.NoContent();
    }
});

#endregion

#region Registration: licence (E17, E18), countries (E19), look-ups (E20, E21), activation (E22)

// The licence check stays in force: the stand-in knows no licence, so both look-ups answer "not found".
app.MapGet("/api/user/isregistered/{code}", (string code) => Problem(404, "Licence", "Licence not found."));
app.MapGet("/api/client/inactive", () => Problem(404, "Licence", "Licence not found."));

app.MapGet("/api/contact/countries/{lang}", (string lang) => Results.Json(countries[lang.ToLowerInvariant()] ?? countries["en"]));

app.MapGet("/api/client/isemailregistered", (string e) => { lock (gate) return Results.Json(ByEmail(e) != null); });
app.MapGet("/api/user/isphoneregistered", (string p) => { lock (gate) return Results.Json(ByPhone(p) != null); });

app.MapPost("/api/user/activate", async (HttpRequest r) =>
{
    var b = await Body(r);
    lock (gate)
    {
        var licence = Str(b?["RowKey"]);
        if (!Guid.TryParse(licence, out _) || !string.Equals(licence, r.Headers["caller"], StringComparison.OrdinalIgnoreCase))
            return Problem(400, "RowKey", "The licence code is missing or is not the caller's.");
        if (usedLicences.Contains(licence)) return Problem(400, "RowKey", "The licence is already registered.");
        var u = new User
        {
            Id = Guid.NewGuid().ToString("N"), Name = Str(b["Name"]), Email = Str(b["Email"]), Phone = Str(b["PhoneNumber"]),
            Password = Bytes(b["Password"]), PasswordSalt = Bytes(b["PasswordSalt"]), PrivateKey = Bytes(b["PrivateKey"]), PrivateKeySalt = Bytes(b["PrivateKeySalt"]),
            Certificate = Bytes(b["Certificate"]), SecureQ1 = Bytes(b["SecureQ1"]), SecureQ2 = Bytes(b["SecureQ2"]), SecureA1 = Bytes(b["SecureA1"]), SecureA2 = Bytes(b["SecureA2"])
        };
        if (string.IsNullOrWhiteSpace(u.Email) || ByEmail(u.Email) != null) return Problem(400, "Email", "The e-mail is missing or already registered.");
        if (string.IsNullOrWhiteSpace(u.Phone) || ByPhone(u.Phone) != null) return Problem(400, "PhoneNumber", "The phone number is missing or already registered.");
        if (u.Password?.Length != 32 || new[] { u.PasswordSalt, u.PrivateKey, u.PrivateKeySalt, u.SecureQ1, u.SecureQ2, u.SecureA1, u.SecureA2 }.Any(x => x is not { Length: > 0 }))
            return Problem(400, "Password", "The password, the key or a security question is missing.");
        try { Encrypt(u.Certificate, [0]); }
        catch (Exception ex) when (ex is CryptographicException or ArgumentException or NullReferenceException or System.Xml.XmlException)
        {
            return Problem(400, "Certificate", "The public key is not an RSA key.");
        }
        usedLicences.Add(licence);
        users[u.Id] = u;
        return Results.Json(new { UserId = u.Id });
    }
});

#endregion

#region Recovery: by e-mail or phone (E24, E25), questions (E26), new password (E27)

app.MapGet("/api/auth/recover/email", (string e) => { lock (gate) return Recover(ByEmail(e)); });
app.MapGet("/api/auth/recover/phone", (string p) => { lock (gate) return Recover(ByPhone(p)); });

app.MapGet("/api/auth/recover/user/{userId}", (string userId, string challenge) =>
{
    lock (gate)
    {
        if (Recovering(userId) is not { } rec || !Same(FromB64(challenge), rec.Challenge))
            return Problem(400, "Challenge", "The recovery challenge is not valid or has expired.");
        rec.Verified = true;
        var u = users[userId];
        return Results.Json(Encoding.Unicode.GetString(u.SecureQ1) + "||" + Encoding.Unicode.GetString(u.SecureQ2));
    }
});

app.MapPost("/api/user/changepassword", async (HttpRequest r) =>
{
    var b = await Body(r);
    lock (gate)
    {
        var id = Str(b?["RowKey"]) ?? "";
        if (Recovering(id) is not { Verified: true } rec || !Same(Bytes(b["Challenge"]), rec.Challenge))
            return Problem(400, "Challenge", "The recovery challenge is not valid or has expired.");
        var u = users[id];
        // Wrong answers are an empty string, which the app reads as "answers do not match".
        if (!Same(Bytes(b["SecureA1"]), u.SecureA1) || !Same(Bytes(b["SecureA2"]), u.SecureA2)) return Results.Json("");
        if (SetPassword(u, b) is { } refused) return refused;
        recoveries.Remove(id);
        return Results.Json(id);
    }
});

#endregion

app.Run();

#region Helpers (called under the lock)

User ByEmail(string email) => string.IsNullOrWhiteSpace(email) ? null : users.Values.FirstOrDefault(x => string.Equals(x.Email, email, StringComparison.OrdinalIgnoreCase));

// The look-up gets the number as typed, the account holds "+<code><typed>": match on the trailing digits.
User ByPhone(string phone)
{
    var digits = Digits(phone);
    return digits.Length < 4 ? null : users.Values.FirstOrDefault(x => Digits(x.Phone).EndsWith(digits));
}

// An authorised call: Caller is the session key of a finished login, DeviceId the device that logged in.
(User User, Session Session)? Caller(HttpRequest r) =>
    sessions.TryGetValue(r.Headers["Caller"].ToString(), out var s) && s.Step == 2 && s.DeviceId == r.Headers["DeviceId"].ToString() ? (users[s.UserId], s) : null;

// A login under way lasts ten minutes; a finished one lasts until logout.
Session Pending(string key, int step) =>
    sessions.TryGetValue(key, out var s) && s.Step == step && DateTime.UtcNow - s.Created < TimeSpan.FromMinutes(10) ? s : null;

Recovery Recovering(string userId)
{
    if (!recoveries.TryGetValue(userId, out var rec)) return null;
    if (DateTime.UtcNow - rec.Created < TimeSpan.FromMinutes(15)) return rec;
    recoveries.Remove(userId);
    return null;
}

IResult Recover(User u)
{
    if (u == null) return Problem(404, "User", "No account has this e-mail or phone number.");
    var challenge = RandomNumberGenerator.GetBytes(32);
    recoveries[u.Id] = new Recovery { Challenge = challenge };
    return Results.Json(string.Join("||", u.Id, B64(u.PasswordSalt), B64(u.PrivateKeySalt), B64(Encrypt(u.Certificate, challenge))));
}

IResult SetPassword(User u, JsonNode b)
{
    var password = Bytes(b?["Password"]);
    var privateKey = Bytes(b?["PrivateKey"]);
    if (password?.Length != 32 || privateKey is not { Length: > 0 }) return Problem(400, "Password", "The new password or private key is missing.");
    u.Password = password;
    u.PrivateKey = privateKey;
    return null;
}

long Used(User u) => photos.TryGetValue(u.Id, out var p) ? p.Length : 0;

(string Token, string Refresh) Tokens(string userId)
{
    var refresh = B64Url(RandomNumberGenerator.GetBytes(32));
    var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    var unsigned = B64Url(JsonSerializer.SerializeToUtf8Bytes(new { alg = "HS256", typ = "JWT" })) + "." + B64Url(JsonSerializer.SerializeToUtf8Bytes(new { sub = userId, iat = now, exp = now + 3600 }));
    return (unsigned + "." + Sign(unsigned), refresh);
}

string Sign(string unsigned) => B64Url(HMACSHA256.HashData(jwtKey, Encoding.ASCII.GetBytes(unsigned)));

static IResult AuthFail(int status, string message) => Results.Json(new { AuthStatus = status, Message = message });

// Every refusal carries problem-details JSON: the app parses a 400's body and looks up keys of "errors".
static IResult Problem(int status, string key, string message) =>
    Results.Json(new { title = message, status, errors = new Dictionary<string, string[]> { [key] = [message] } }, statusCode: status);

static IResult Unauthorised() => Problem(401, "InvalidUserSession", "The session is not valid.");

static async Task<JsonNode> Body(HttpRequest r)
{
    try { return JsonNode.Parse(await new StreamReader(r.Body).ReadToEndAsync(), new JsonNodeOptions { PropertyNameCaseInsensitive = true }); }
    catch (JsonException) { return null; }
}

static string Str(JsonNode n) => n is JsonValue v && v.TryGetValue(out string s) ? s : null;

// The app's ByteArrayConverter may write a byte[] as Base64 or as an array of numbers.
static byte[] Bytes(JsonNode n)
{
    try { return n is JsonArray a ? a.Select(x => x.GetValue<byte>()).ToArray() : FromB64(Str(n)); }
    catch (Exception ex) when (ex is FormatException or InvalidOperationException or NullReferenceException) { return null; }
}

// A '+' sent unescaped in a query reads back as a space.
static byte[] FromB64(string s)
{
    try { return s == null ? null : Convert.FromBase64String(s.Replace(' ', '+')); }
    catch (FormatException) { return null; }
}

static string B64(byte[] b) => Convert.ToBase64String(b);

static string B64Url(byte[] b) => Convert.ToBase64String(b).TrimEnd('=').Replace('+', '-').Replace('/', '_');

static bool Same(byte[] a, byte[] b) => a != null && b != null && CryptographicOperations.FixedTimeEquals(a, b);

static string Digits(string s) => new string((s ?? "").Where(char.IsAsciiDigit).ToArray()).TrimStart('0');

// The public key is the UTF-16LE <RSAKeyValue> XML the app sent; the app decrypts with PKCS#1 v1.5.
static byte[] Encrypt(byte[] certificate, byte[] plain)
{
    using var rsa = RSA.Create();
    rsa.FromXmlString(Encoding.Unicode.GetString(certificate).TrimStart('\uFEFF'));
    return rsa.Encrypt(plain, RSAEncryptionPadding.Pkcs1);
}

#endregion

class User
{
    public string Id, Name, Email, Phone;
    public byte[] Password, PasswordSalt, PrivateKey, PrivateKeySalt, Certificate, SecureQ1, SecureQ2, SecureA1, SecureA2;
}

class Session
{
    public string Key, UserId, DeviceId;
    public byte[] Challenge;
    public int Step; // 0 begun, 1 password checked, 2 logged in
    public DateTime Created = DateTime.UtcNow;
}

class Recovery
{
    public byte[] Challenge;
    public bool Verified;
    public DateTime Created = DateTime.UtcNow;
}
