// Stand-in for the OneDrive sign-in and drive servers, which can't be had here. It serves only
// what GalvoRa's JPOneDrive calls, on 127.0.0.1 (port 5480, or the first argument):
//   GET  /oauth20_authorize.srf   sign-in page; its form redirects to redirect_uri with a fresh code
//   GET  /oauth20_desktop.srf     the desktop redirect address
//   POST /oauth20_token.srf       trades a code it issued, once, for an access token
//   GET  /v1.0/me, /v1.0/me/photo/$value, /v1.0/me/drive/root   the user and the drive root
//   GET|PUT /v1.0/me/drive/special/approot:/NAME[:/content]      a file of the app's folder
// Files are kept on disk, a folder a user, under the folder named by the second argument.
using System.Collections.Concurrent;
using System.Net;
using System.Text;
using System.Text.Json;

int port = args.Length > 0 ? int.Parse(args[0]) : 5480;
string store = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "drive"));
var codes = new ConcurrentDictionary<string, string>();   // code -> user name
var tokens = new ConcurrentDictionary<string, string>();  // access token -> user name
const string AppFolder = "/v1.0/me/drive/special/approot:/";

var listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{port}/");
listener.Start();
Console.WriteLine($"OneDrive stand-in on http://127.0.0.1:{port}/, files in {store}");
while (true)
{
    var context = listener.GetContext();
    try { Serve(context.Request, context.Response); }
    catch (Exception e) { Send(context.Response, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message)); }
}

void Serve(HttpListenerRequest request, HttpListenerResponse response)
{
    string path = request.Url.AbsolutePath;
    var query = request.QueryString;
    if (path == "/oauth20_authorize.srf" && query["user"] == null)
    {
        string form = "<html><body><form method=\"get\">Name <input name=\"user\"/>"
            + $"<input type=\"hidden\" name=\"redirect_uri\" value=\"{WebUtility.HtmlEncode(query["redirect_uri"])}\"/>"
            + "<input type=\"submit\" value=\"Sign in\"/></form></body></html>";
        Send(response, 200, "text/html", Encoding.UTF8.GetBytes(form));
    }
    else if (path == "/oauth20_authorize.srf")
    {
        string code = Guid.NewGuid().ToString("N");
        codes[code] = query["user"];
        response.Redirect(query["redirect_uri"] + "?code=" + code);
        response.Close();
    }
    else if (path == "/oauth20_desktop.srf") Send(response, 200, "text/html", Encoding.UTF8.GetBytes("<html></html>"));
    else if (path == "/oauth20_token.srf" && request.HttpMethod == "POST")
    {
        var form = System.Web.HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd());
        if (form["grant_type"] == "authorization_code" && form["code"] != null && codes.TryRemove(form["code"], out string user))
        {
            string token = Guid.NewGuid().ToString("N");
            tokens[token] = user;
            Json(response, 200, new { access_token = token, token_type = "bearer", expires_in = 3600 });
        }
        else Json(response, 400, new { error = "invalid_grant" });
    }
    else if (path.StartsWith("/v1.0/"))
    {
        string auth = request.Headers["Authorization"] ?? "";
        if (!auth.StartsWith("Bearer ") || !tokens.TryGetValue(auth.Substring(7), out string user))
        {
            Json(response, 401, new { error = new { code = "unauthenticated" } });
            return;
        }
        string folder = Path.Combine(store, Uri.EscapeDataString(user));
        Directory.CreateDirectory(folder);
        if (path == "/v1.0/me") Json(response, 200, new { id = user, displayName = user });
        else if (path == "/v1.0/me/photo/$value") Send(response, 200, "image/bmp", Picture(user));
        else if (path == "/v1.0/me/drive/root")
            Json(response, 200, new { name = "root", size = Directory.GetFiles(folder).Sum(f => new FileInfo(f).Length) });
        else if (path.StartsWith(AppFolder))
        {
            string name = Uri.UnescapeDataString(path.Substring(AppFolder.Length));
            bool content = name.EndsWith(":/content");
            if (content) name = name.Substring(0, name.Length - ":/content".Length);
            string file = Path.Combine(folder, Path.GetFileName(name));
            if (content && request.HttpMethod == "PUT")
            {
                using (var output = File.Create(file)) request.InputStream.CopyTo(output);
                Json(response, 201, Item(file));
            }
            else if (!File.Exists(file)) Json(response, 404, new { error = new { code = "itemNotFound" } });
            else if (content) Send(response, 200, "application/octet-stream", File.ReadAllBytes(file));
            else Json(response, 200, Item(file));
        }
        else Json(response, 404, new { error = new { code = "itemNotFound" } });
    }
    else Send(response, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
}

object Item(string file)
{
    var info = new FileInfo(file);
    return new { name = info.Name, size = info.Length, lastModifiedDateTime = info.LastWriteTimeUtc.ToString("o") };
}

void Json(HttpListenerResponse response, int status, object value) =>
    Send(response, status, "application/json", JsonSerializer.SerializeToUtf8Bytes(value));

void Send(HttpListenerResponse response, int status, string type, byte[] body)
{
    response.StatusCode = status;
    response.ContentType = type;
    response.OutputStream.Write(body);
    response.Close();
}

// The user's picture: a 32x32 bitmap of one colour taken from the name.
byte[] Picture(string user)
{
    byte[] bgr = BitConverter.GetBytes(user.Aggregate(17, (h, c) => h * 31 + c));
    var bmp = new BinaryWriter(new MemoryStream());
    bmp.Write((byte)'B'); bmp.Write((byte)'M'); bmp.Write(54 + 32 * 32 * 3); bmp.Write(0); bmp.Write(54);
    bmp.Write(40); bmp.Write(32); bmp.Write(32); bmp.Write((short)1); bmp.Write((short)24);
    bmp.Write(0); bmp.Write(32 * 32 * 3); bmp.Write(0); bmp.Write(0); bmp.Write(0); bmp.Write(0);
    for (int i = 0; i < 32 * 32; i++) bmp.Write(bgr, 0, 3);
    return ((MemoryStream)bmp.BaseStream).ToArray();
}
