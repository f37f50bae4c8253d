// Stand-in for the app's servers: the member server (/api/login, /api/member with "Command"), the shop's
// WordPress content API (/wp-json/wp/v2/categories, posts, users), the store list (/api/stores), the
// notification server (/notification/get_archive, /notification/savetoken), the device registry
// (/api/device/update) and the image host (/images/<name>.png, all one blank picture). State is in memory, seeded from data.json.
using System.Buffers.Binary;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

// The state fields below are filled from data.json (and by UpdateProfile) through reflection.
#pragma warning disable CS0649

namespace Server;

public static class ServerHost
{
    /// <summary>
    /// Builds the server with its own fresh state from the data.json beside this assembly. It listens on
    /// http://127.0.0.1:5080 unless "--urls" says otherwise; after StartAsync, app.Urls holds the bound address.
    /// </summary>
    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        if (string.IsNullOrEmpty(builder.Configuration["urls"]))
            builder.WebHost.UseUrls("http://127.0.0.1:5080");
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
        var app = builder.Build();

        var dataFile = Path.Combine(Path.GetDirectoryName(typeof(ServerHost).Assembly.Location), "data.json");
        var s = JsonSerializer.Deserialize<State>(File.ReadAllText(dataFile), new JsonSerializerOptions { IncludeFields = true });
        var png = BlankPng();

        app.MapPost("/api/login", async (HttpRequest r) => { var q = await Body(r); lock (s) return s.Login(q); });
        app.MapPost("/api/member", async (HttpRequest r) => { var q = await Body(r); lock (s) return s.MemberCommand(q, Base(r)); });
        app.MapGet("/wp-json/wp/v2/categories", () => { lock (s) return s.GetCategories(); });
        app.MapGet("/wp-json/wp/v2/posts", (HttpRequest r) => { lock (s) return s.GetPosts(r.Query, Base(r)); });
        app.MapGet("/wp-json/wp/v2/users/{id:int}", (int id, HttpRequest r) => { lock (s) return s.GetUser(id, Base(r)); });
        app.MapGet("/api/stores", (HttpRequest r) => { lock (s) return s.Stores.Select(x => x with { ImagePath = Abs(Base(r), x.ImagePath) }).ToList(); });
        app.MapGet("/notification/get_archive", (HttpRequest r) => { lock (s) return s.GetArchive(r.Query["member_id"]); });
        app.MapGet("/notification/savetoken", (HttpRequest r) => { lock (s) return s.SaveToken(r.Query); });
        app.MapPost("/api/device/update", async (HttpRequest r) => { var q = await Body(r); lock (s) return s.UpdateDevice(q); });
        app.MapGet("/images/{name}.png", (string name) => Results.Bytes(png, "image/png"));
        return app;
    }

    static async Task<JsonObject> Body(HttpRequest r) =>
        JsonNode.Parse(await new StreamReader(r.Body).ReadToEndAsync()) as JsonObject ?? new JsonObject();

    static string Base(HttpRequest r) => $"{r.Scheme}://{r.Host}";

    internal static string Abs(string baseUrl, string url) => url != null && url.StartsWith('/') ? baseUrl + url : url;

    /// <summary>A 1x1 white PNG: signature, IHDR, zlib-compressed IDAT and IEND, each chunk with its CRC-32.</summary>
    static byte[] BlankPng()
    {
        var pixels = new MemoryStream();
        using (var z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
            z.Write(new byte[] { 0, 255, 255, 255 });
        var png = new MemoryStream();
        png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
        Chunk(png, "IHDR", new byte[] { 0, 0, 0, 1, 0, 0, 0, 1, 8, 2, 0, 0, 0 });
        Chunk(png, "IDAT", pixels.ToArray());
        Chunk(png, "IEND", Array.Empty<byte>());
        return png.ToArray();
    }

    static void Chunk(Stream png, string type, byte[] data)
    {
        var body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
        var number = new byte[4];
        BinaryPrimitives.WriteUInt32BigEndian(number, (uint)data.Length);
        png.Write(number);
        png.Write(body);
        uint crc = ~0u;
        foreach (var b in body)
        {
            crc ^= b;
            for (int k = 0; k < 8; k++)
                crc = (crc >> 1) ^ (0xEDB88320u & (0u - (crc & 1)));
        }
        BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
        png.Write(number);
    }
}

class State
{
    public string Client, Locking;
    public List<Member> Members;
    public List<Category> Categories;
    public List<Post> Posts;
    public List<WpUser> Users;
    public List<Store> Stores;
    public Dictionary<string, List<Notification>> Notifications;
    readonly Dictionary<string, string> _sessions = new();                             // SesCode -> MemberID
    readonly Dictionary<string, JsonObject> _devices = new();                          // DeviceId -> DeviceInfo
    readonly Dictionary<string, Dictionary<string, string>> _subscriptions = new();    // device_no -> savetoken query

    static readonly object Fail = new { IsSuccess = false };
    static readonly object Ok = new { IsSuccess = true };
    static readonly string[] ProfileFields = { "Gender", "Address1", "Address2", "City", "PostCode", "State", "Country", "MobileNo", "Name", "DOB" };
    static readonly byte[] PinKey = SHA256.HashData(Encoding.UTF8.GetBytes("server stand-in card PIN key"));

    static string S(JsonObject q, string key) =>
        q[key] is JsonValue v ? (v.TryGetValue(out string text) ? text : v.ToJsonString()) : null;

    bool ClientOk(JsonObject q) => S(q, "Client") == Client && S(q, "Locking") == Locking;

    static bool SameEmail(Member m, string email) => string.Equals(m.Email, email?.Trim(), StringComparison.OrdinalIgnoreCase);

    /// <summary>The card's encrypted redemption PIN: AES-CBC of "pin:cardNumber" under the server's key, Base64.</summary>
    internal static string EncryptPin(string cardNumber, string pin)
    {
        using var aes = Aes.Create();
        aes.Key = PinKey;
        return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(pin + ":" + cardNumber), new byte[16]));
    }

    public object Login(JsonObject q)
    {
        var m = ClientOk(q) && S(q, "Command") == "Login"
            ? Members.FirstOrDefault(x => SameEmail(x, S(q, "UserName")) && x.Password == S(q, "Password"))
            : null;
        if (m == null)
            return new { LoginSuccess = false };
        var sesCode = Guid.NewGuid().ToString("N");
        _sessions[sesCode] = m.MemberID;
        return new { LoginSuccess = true, SesCode = sesCode, m.MemberID, MemberName = m.Name, m.MobileNo };
    }

    public object MemberCommand(JsonObject q, string b)
    {
        if (!ClientOk(q))
            return Fail;
        var command = S(q, "Command");
        switch (command)
        {
            case "Register":
                return Register(q);
            case "ForgotPassword":
                return new { IsSuccess = Members.Any(m => SameEmail(m, S(q, "UserName")) && m.IdNo == S(q, "IdNo")) };
            case "UserNameLookup":
                var emails = Members.Where(m => m.IdNo == S(q, "IdNo") && m.MobileNo == S(q, "MobileNo")).Select(m => m.Email).ToList();
                return new { IsSuccess = emails.Count > 0, Emails = emails };
        }

        var sesCode = S(q, "Sescode");
        var member = sesCode != null && _sessions.TryGetValue(sesCode, out var id) && id == S(q, "Memberid")
            ? Members.First(m => m.MemberID == id)
            : null;
        if (member == null)
            return Fail;
        var card = member.Cards.FirstOrDefault(c => c.CardNumber == S(q, "CardNumber"));
        var pin = S(q, "CardPin");
        var password = S(q, "Password");

        switch (command)
        {
            case "Logout":
                _sessions.Remove(sesCode);
                return Ok;
            case "MyCards":
                return new
                {
                    IsSuccess = true,
                    HasCard = member.Cards.Count > 0,
                    Card = new
                    {
                        Mycard = new
                        {
                            CardData = member.Cards.Select(c => new { c.CardNumber, CardLogo = ServerHost.Abs(b, c.CardLogo), c.CardExpiry, c.PointBalance })
                        }
                    }
                };
            case "MyProfile":
                return new
                {
                    IsSuccess = true,
                    Member = new
                    {
                        member.Name, member.Gender, member.DOB, member.MobileNo, member.Address1, member.Address2,
                        member.City, member.PostCode, member.State, member.Country, member.EnableUpdateBirthDate
                    }
                };
            case "ChangePassword" when !string.IsNullOrEmpty(password):
                member.Password = password;
                return Ok;
            case "UpdateProfile":
                foreach (var field in ProfileFields)
                    if (S(q, field) is string value)
                        typeof(Member).GetField(field).SetValue(member, value);
                return Ok;
            case "MyCardDetails" when card != null:
                return new
                {
                    IsSuccess = true,
                    Card = new { card.CardPinEnc, Stamp2Bal = card.Stamp2Bal.Select(x => x with { Img = ServerHost.Abs(b, x.Img) }) }
                };
            case "CardLastTransaction" when card != null:
                return new
                {
                    IsSuccess = true,
                    Transaciton = Numbered(card.Transactions.Select(t => new { t.InvoiceNo, t.Value, IsPostiveValue = t.Value >= 0, t.TrxType, t.TrxDate }))
                };
            case "CardStampTransaction" when card != null:
                return new { IsSuccess = true, Transaciton = Numbered(card.StampTransactions) };
            case "CardRewards" when card != null:
                return new { IsSuccess = true, HasData = card.Vouchers.Count > 0, Rewards = card.Vouchers };
            case "ChangeCardPin" when card != null && !string.IsNullOrEmpty(pin):
                card.CardPinEnc = EncryptPin(card.CardNumber, pin);
                return Ok;
            default:
                return Fail;
        }
    }

    /// <summary>The "Transaciton" map the app parses: entries keyed "1", "2", … in list order.</summary>
    static Dictionary<string, object> Numbered<T>(IEnumerable<T> items) =>
        items.Select((item, i) => (item, i)).ToDictionary(x => (x.i + 1).ToString(), x => (object)x.item);

    object Register(JsonObject q)
    {
        string email = S(q, "Email")?.Trim(), idNo = S(q, "IdNo")?.Trim(), password = S(q, "Password"), birthDate = S(q, "BirthDate");
        if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(idNo) || string.IsNullOrEmpty(password)
            || Members.Any(m => SameEmail(m, email) || m.IdNo == idNo))
            return Fail;
        var cardNumber = (Members.SelectMany(m => m.Cards).Max(c => long.Parse(c.CardNumber)) + 1).ToString();
        Members.Add(new Member
        {
            MemberID = "M" + (Members.Max(m => int.Parse(m.MemberID[1..])) + 1).ToString("D6"),
            Email = email,
            Password = password,
            IdNo = idNo,
            Name = S(q, "Name"),
            MobileNo = S(q, "MobileNo"),
            DOB = birthDate,
            EnableUpdateBirthDate = string.IsNullOrEmpty(birthDate),
            Cards =
            {
                new Card
                {
                    CardNumber = cardNumber,
                    CardLogo = "/images/blank.png",
                    CardExpiry = DateTime.Today.AddYears(1).ToString("yyyy-MM-dd"),
                    CardPinEnc = EncryptPin(cardNumber, RandomNumberGenerator.GetInt32(1_000_000).ToString("D6"))
                }
            }
        });
        return Ok;
    }

    /// <summary>
    /// Every category comes back at once, in data.json order, and the query string is ignored;
    /// WordPress returns 10 categories a page by default, sorted by name.
    /// </summary>
    public object GetCategories() =>
        Categories.Select(c => new { c.id, count = Posts.Count(p => p.categories.Contains(c.id)), c.name, c.slug, c.parent }).ToList();

    /// <summary>WordPress-style filter: categories (comma-separated ids, spaces trimmed), per_page (default 10), page (from 1).</summary>
    public object GetPosts(IQueryCollection query, string b)
    {
        // A non-numeric id makes int.Parse throw, so the request ends in a server error, where
        // WordPress rejects it with 400.
        var ids = query["categories"].ToString().Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Select(int.Parse).ToList();
        // Both values are used as given: WordPress answers 400 for a per_page outside 1 to 100 or
        // a page below 1, while here per_page 0 or below gives an empty list and a page of 0 or
        // below reads as page 1, since Skip treats a negative count as 0.
        int perPage = int.TryParse(query["per_page"], out var n) ? n : 10, page = int.TryParse(query["page"], out var p) ? p : 1;
        // A page past the last gives an empty list, where WordPress answers 400; no X-WP-Total or
        // X-WP-TotalPages headers are sent; title and content come back as stored, without
        // WordPress's rendering filters.
        return Posts.Where(x => ids.Count == 0 || x.categories.Any(ids.Contains))
            .OrderByDescending(x => x.date)
            .Skip((page - 1) * perPage).Take(perPage)
            .Select(x => new
            {
                x.id,
                x.date,
                x.slug,
                link = $"{b}/{x.slug}/",
                title = new { rendered = x.title },
                content = new { rendered = x.content },
                x.author,
                x.categories,
                jetpack_featured_media_url = ServerHost.Abs(b, x.jetpack_featured_media_url),
                _links = new { author = new[] { new { href = $"{b}/wp-json/wp/v2/users/{x.author}" } } }
            }).ToList();
    }

    public IResult GetUser(int id, string b)
    {
        var u = Users.FirstOrDefault(x => x.id == id);
        // The 404 has an empty body, where WordPress sends a JSON error with the code
        // rest_user_invalid_id.
        if (u == null)
            return Results.NotFound();
        var avatar = ServerHost.Abs(b, u.avatar);
        // All three sizes share one URL, where WordPress gives a separate Gravatar URL with the
        // size in its query for each.
        return Results.Json(new { u.id, u.name, u.slug, avatar_urls = new Dictionary<string, string> { ["24"] = avatar, ["48"] = avatar, ["96"] = avatar } });
    }

    public object GetArchive(string memberId) =>
        new { status = true, data = memberId != null && Notifications.TryGetValue(memberId, out var list) ? list : new List<Notification>() };

    public object SaveToken(IQueryCollection query)
    {
        var deviceNo = query["device_no"].ToString();
        if (deviceNo.Length == 0)
            return new { status = false, message = "device_no is required" };
        _subscriptions[deviceNo] = query.ToDictionary(x => x.Key, x => x.Value.ToString());
        return new { status = true, message = "Token saved" };
    }

    public IResult UpdateDevice(JsonObject q)
    {
        _devices[S(q, "DeviceId") ?? S(q, "Token") ?? ""] = q;
        return Results.Json("Device updated");
    }
}

class Member
{
    public string MemberID, Email, Password, IdNo, Name, MobileNo, DOB, Gender, Address1, Address2, City, PostCode, State, Country;
    public bool EnableUpdateBirthDate;
    public List<Card> Cards = new();
}

class Card
{
    public string CardNumber, CardLogo, CardExpiry, CardPinEnc;
    public int PointBalance;
    public List<Stamp2bal> Stamp2Bal = new();
    public List<Transaction> Transactions = new();
    public List<StampTransaction> StampTransactions = new();
    public List<Voucher> Vouchers = new();
}

record Stamp2bal(string Name, string Desc, string Img, int SB, int GCQty, string NG, string EndDate);
record Transaction(string InvoiceNo, int Value, string TrxType, string TrxDate);
record StampTransaction(string InvoiceNo, string Name, int Qty, string TrxType, string TrxDate);
record Voucher(string VoucherNo, decimal VoucherValue, string ValidDate, string ExpireDate);
record Category(int id, string name, string slug, int parent);
record Post(int id, string date, string slug, int author, int[] categories, string title, string content, string jetpack_featured_media_url);
record WpUser(int id, string name, string slug, string avatar);
record Store(string slug, string Store_Name, string Address, string Telephone, string email, string Monday, string Sunday, string ImagePath);
record Notification(string title, string message, string starttime);
