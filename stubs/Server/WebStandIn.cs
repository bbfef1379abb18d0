// The stand-in for the app's web servers: the clipart library (cliparts.example), the cartoon
// gallery (cartoon-gallery.example), the sprite-sheet and GIF services (sprites.example,
// animation-service.example) and the promotion host (www.promo-host.example).
//
// The Unity stand-in sends https://HOST/PATH here as /HOST/PATH, so the first path segment names
// the host. What is sent is kept in the data folder under <data>/HOST/ and answers are read from it:
//   cliparts.example   POST clipart/save    every form field -> clipart/<idd>/<field>.txt; answers ok
//                      POST clipart/search  the ids (oldest save first) whose tagos or autName contain
//                                           `filter` (ignoring case; all when empty), comma separated
//                      GET  clipart/<id>/<file>.txt   the stored text, 404 when missing
//   cartoon-gallery.example (also under ru/)
//                      POST animation/sabaka.php       file fileUpload -> animation/<its file name>
//                      POST animation/script/utf/g.pl  every field -> animation/cards/<id>/<field>.txt,
//                           id = cards stored + 1; answers status=ok&num=<num>&name=<namem>&id=<id>
//   sprites.example, animation-service.example
//                      POST <dir>/sabaka.php  file fileUpload -> <dir>/<its file name>; answers ok
//                      POST <dir>/create.cgi  every field -> <dir>/gif/<sheetname>/<field>.txt; answers ok
//   www.promo-host.example  GET <path>  the file <data>/www.promo-host.example/<path>
// Anything else is 404; a bad id or file name is 400.
// Shipped data: at start, each file of the folder `shipped` (kept in stubs/Server/shipped and copied
// beside the build output) that the data folder lacks is copied into it. It holds one promotion:
// promo/1.txt (the count 1), promo/promo.jpg (text: the address of promo/blank.png), promo/blank.png
// (a white 1x1 PNG) and promo/2.txt (the promotion's link).
public static class WebStandIn
{
    const string Clips = "cliparts.example", Gallery = "cartoon-gallery.example", Promo = "www.promo-host.example";
    static readonly string[] Sheets = { "sprites.example", "animation-service.example" };
    static readonly object Gate = new();

    /// Starts the server on url (http://127.0.0.1:0 picks a free port; app.Urls then holds the
    /// bound address) keeping its data in dataFolder. Stop it with StopAsync or DisposeAsync.
    public static WebApplication Start(string url, string dataFolder)
    {
        var data = Path.GetFullPath(dataFolder);
        var shipped = Path.Combine(AppContext.BaseDirectory, "shipped");
        foreach (var from in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
        {
            var to = Path.Combine(data, Path.GetRelativePath(shipped, from));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            if (!File.Exists(to)) File.Copy(from, to);
        }
        var builder = WebApplication.CreateBuilder();
        builder.WebHost.UseUrls(url);
        var app = builder.Build();
        app.Run(context => Handle(context, data));
        app.StartAsync().GetAwaiter().GetResult();
        return app;
    }

    static async Task Handle(HttpContext context, string data)
    {
        var request = context.Request;
        var parts = request.Path.Value.TrimStart('/').Split('/', 2);
        string host = parts[0], path = parts.Length > 1 ? parts[1] : "", root = Path.Combine(data, host);
        if (HttpMethods.IsGet(request.Method) && (host == Clips && path.StartsWith("clipart/") || host == Promo))
        {
            var file = Path.GetFullPath(Path.Combine(root, path));
            if (file.StartsWith(root + Path.DirectorySeparatorChar) && File.Exists(file)) await context.Response.SendFileAsync(file);
            else context.Response.StatusCode = 404;
            return;
        }
        string answer = null;
        if (HttpMethods.IsPost(request.Method) && request.HasFormContentType)
        {
            var form = await request.ReadFormAsync();
            lock (Gate) answer = Post(host, path, form, root);
        }
        if (answer == null) context.Response.StatusCode = 404;
        else await context.Response.WriteAsync(answer);
    }

    static string Post(string host, string path, IFormCollection form, string root)
    {
        string dir = Path.GetDirectoryName(path), name = Path.GetFileName(path);
        if (host == Clips && path == "clipart/save")
        {
            Save(Path.Combine(root, "clipart", Plain(form["idd"])), form);
            return "ok";
        }
        if (host == Clips && path == "clipart/search")
        {
            string filter = form["filter"], clips = Path.Combine(root, "clipart");
            bool Has(string id, string field) =>
                File.Exists(Path.Combine(clips, id, field)) && File.ReadAllText(Path.Combine(clips, id, field)).Contains(filter, StringComparison.OrdinalIgnoreCase);
            var ids = Directory.Exists(clips) ? Directory.GetDirectories(clips) : [];
            return string.Join(",", ids.OrderBy(d => File.GetLastWriteTimeUtc(Path.Combine(d, "idd.txt"))).Select(Path.GetFileName).Where(id => string.IsNullOrEmpty(filter) || Has(id, "tagos.txt") || Has(id, "autName.txt")));
        }
        if ((host == Gallery || Sheets.Contains(host)) && name == "sabaka.php")
        {
            var upload = form.Files["fileUpload"] ?? throw new BadHttpRequestException("no fileUpload");
            Directory.CreateDirectory(Path.Combine(root, dir));
            using var to = File.Create(Path.Combine(root, dir, Plain(upload.FileName)));
            upload.CopyTo(to);
            return "ok";
        }
        if (host == Gallery && path is "animation/script/utf/g.pl" or "ru/animation/script/utf/g.pl")
        {
            var cards = Path.Combine(root, path.Replace("script/utf/g.pl", "cards"));
            var id = (Directory.Exists(cards) ? Directory.GetDirectories(cards).Length : 0) + 1;
            Save(Path.Combine(cards, id.ToString()), form);
            return $"status=ok&num={Uri.EscapeDataString(form["num"])}&name={Uri.EscapeDataString(form["namem"])}&id={id}";
        }
        if (Sheets.Contains(host) && name == "create.cgi")
        {
            Save(Path.Combine(root, dir, "gif", Plain(form["sheetname"])), form);
            return "ok";
        }
        return null;
    }

    // Writes each form field as <folder>/<field>.txt.
    static void Save(string folder, IFormCollection form)
    {
        Directory.CreateDirectory(folder);
        foreach (var (field, value) in form) File.WriteAllText(Path.Combine(folder, Plain(field) + ".txt"), value);
    }

    // A name taken from a request must be a plain file name, so nothing lands outside its folder.
    static string Plain(string name) =>
        !string.IsNullOrEmpty(name) && name == Path.GetFileName(name) && name != "." && name != ".." ? name : throw new BadHttpRequestException("bad name: " + name);
}
