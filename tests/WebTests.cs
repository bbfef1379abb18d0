/*
 * Checks the jobs that go over HTTP against a local web application that serves a temporary
 * folder. Each session is handed that application's URL as its web root, and uploads are then
 * checked as files under host-named subfolders of the folder, such as cliparts.example or
 * cartoon-gallery.example. Sessions made through Session.Editor without the URL exercise the
 * failure paths: error text, re-enabled buttons and hidden promotion. xUnit makes a new class
 * instance for each test, so every test gets its own server and folder, which Dispose removes.
 */
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The jobs that talk to the web servers: clipart, publishing, export and the promotion.</summary>
public sealed class WebTests : IDisposable
{
    /// <summary>
    /// Names of the drawing files compared one by one with the uploaded .txt files; "objt" is read
    /// locally from "obj".
    /// </summary>
    static readonly string[] ClipFields = "gad zad csad cead ugol tolst tolsti objt grp sc so zalpos zalrot zalblend zallev zalname zalcol zal".Split(' ');
    /// <summary>
    /// The Guid keeps folders of concurrent or leftover runs apart.
    /// </summary>
    readonly string served = Path.Combine(Path.GetTempPath(), "cartoon-web-" + Guid.NewGuid().ToString("N"));
    readonly WebApplication web;

    /// <summary>
    /// Port 0 lets the operating system choose a free port; the real address is read back from
    /// web.Urls.
    /// </summary>
    public WebTests() => web = WebStandIn.Start("http://127.0.0.1:0", served);

    public void Dispose()
    {
        // The server is stopped before its folder is deleted.
        web.DisposeAsync().AsTask().Wait();
        Directory.Delete(served, true);
    }

    Session Editor(string cartoon = "Dog") => Session.Editor(cartoon, web: web.Urls.First());
    string Served(string path) => Path.Combine(served, path);

    static Texture2D Image(byte[] bytes)
    {
        // LoadImage replaces the 1x1 texture with the decoded image's size, and the assert fails
        // when the bytes do not decode.
        var t = new Texture2D(1, 1);
        Assert.True(t.LoadImage(bytes));
        return t;
    }

    /// <summary>In vector mode: a closed triangle of single segments, a fill inside it and a group of them all.</summary>
    static void Triangle(Session s)
    {
        // Single-segment tool, so each drag below gives exactly one stroke.
        s.Run("click VecPixSwitch", "click OdinokkoButton");
        // Three segments close the triangle back at (400, 300).
        foreach (var (a, b) in new[] { ("400 300", "500 500"), ("500 500", "600 300"), ("600 300", "400 300") })
            s.Run("down " + a, "drag " + b, "up " + b);
        // The tap at (450, 400) lies inside the triangle.
        s.Run("click VecFillModeButton", "down 450 400", "up 450 400", "wait 5");
        // The waits keep the press held long enough for the selection box to form around every
        // shape before grouping.
        s.Run("click SelectButton", "down 350 250", "wait 30", "drag 650 550", "wait 5", "up 650 550", "wait 3", "click GroupButton");
    }

    static LoadGalData[] Cards(Session s)
    {
        var list = s.Find("ClipartContent").transform;
        // Cards come in the child order of ClipartContent, which the tests read as the listing
        // order.
        return Enumerable.Range(0, list.childCount).Select(i => list.GetChild(i).GetComponent<LoadGalData>()).ToArray();
    }

    static string Share(Session s, string author, string tags) =>
        s.Run("click ShareClipartButton", "set AuthorInput " + author, "set TagsInput " + tags, "click SendClipartButton", "wait 3");

    [Fact]
    public void ShareDrawingAsClipart()
    {
        using var s = Editor();
        Triangle(s);
        // Saving first gives frame 1 a capture, which later becomes the thumbnail.
        s.Run("click SaveButton", "wait 12", "click ShareClipartButton");
        Assert.True(s.Shown("SaveClipartDialog"));
        foreach (var (author, tags) in new[] { ("Al", "cat-drawing"), ("Ann", "cat-dog"), ("Ann", "catdrawing") })
        {
            Share(s, author, tags);
            // Each of these three pairs is turned down with an alert, and the dialog stays open.
            Assert.True(s.Shown("ClipAlert"), author + " " + tags);
            Assert.True(s.Shown("SaveClipartDialog"));
        }
        // None of the three refused sends wrote anything to the server.
        Assert.False(Directory.Exists(Served("cliparts.example")));

        Share(s, "Ann", "cat-drawing");
        Assert.False(s.Shown("SaveClipartDialog"));
        // The folder name is the Dog-ideha preference followed by the frame number; a preference
        // value X gives clipart/X1/.
        var clip = Served("cliparts.example/clipart/" + s.Pref("Dog-ideha") + "1/");
        foreach (var f in ClipFields)
            Assert.Equal(File.ReadAllText(s.File("Dog-" + (f == "objt" ? "obj" : f) + "-1")), File.ReadAllText(clip + f + ".txt"));
        Assert.Equal(new[] { "Dog-1", "Ann", "cat-drawing" }, new[] { "WorldName", "autName", "tagos" }.Select(f => File.ReadAllText(clip + f + ".txt")));
        // capt.txt holds a base64 image that decodes to 100 x 100.
        var thumb = Image(Convert.FromBase64String(File.ReadAllText(clip + "capt.txt")));
        Assert.Equal((100, 100), (thumb.width, thumb.height));

        // Draft 1, never saved, has no capture: it is sent without a thumbnail, not with frame 1's.
        s.Run("click ClipartTab", "wait 20", "click Draft1", "wait 3", "click OdinokkoButton", "down 700 300", "drag 800 400", "up 800 400");
        // The draft's share writes into the same folder checked above.
        Share(s, "Bob", "dog-drawing");
        // The author changes to Bob, and capt.txt is empty.
        Assert.Equal(new[] { "Bob", "" }, new[] { "autName", "capt" }.Select(f => File.ReadAllText(clip + f + ".txt")));
    }

    [Fact]
    public void BrowseAndInsertClipart()
    {
        using var s = Editor();
        Triangle(s);
        Share(s, "Ann", "cat-drawing");
        // Frame 2 keeps the drawing; one more stroke makes it a second clipart.
        s.Run("click AddFrameButton", "wait 15", "click OdinokkoButton", "down 700 300", "drag 800 400", "up 800 400");
        // Frame 2 gives the second clipart, with the id ending in 2.
        Share(s, "Bob", "dog-drawing");
        string first = s.Pref("Dog-ideha") + "1", second = s.Pref("Dog-ideha") + "2";

        // The last stroke is unsaved: the clipart button saves first and lists the cards after.
        s.Run("click ClipartBrowseButton");
        // The list is not shown at once: saving comes first.
        Assert.False(s.Shown("ClipartScroll"));
        s.Run("wait 20");
        // Four '+'-separated entries in frame 2's saved file match the triangle's three strokes
        // plus the new stroke.
        Assert.Equal(4, File.ReadAllText(s.File("Dog-gad-2")).Split('+').Length);
        Assert.True(s.Shown("ClipartScroll"));
        // While browsing, the canvas is hidden and saving is disabled.
        Assert.False(s.Shown("CanvasQuad") || s.Find("SaveButton").GetComponent<Button>().interactable);
        var cards = Cards(s);
        // The newest clipart is listed first.
        Assert.Equal(new[] { second, first }, cards.Select(c => c.appu));
        // Each card shows a 100-pixel-wide thumbnail.
        Assert.All(cards, c => Assert.Equal(100, c.GetComponent<RawImage>().texture.width));
        // A clipart gone from the server since the list came: the loading splash closes.
        File.Delete(Served("cliparts.example/clipart/" + second + "/zal.txt"));
        // The first card is the second clipart, whose zal.txt is now gone; the splash still closes
        // within the 150 waits.
        s.Run("click ClipartCardTemplate(Clone)", "wait 150");
        Assert.False(s.Shown("ClipLoadingSplash"));

        s.Run("set ClipartSearch cat", "click ClipartBrowseButton", "wait 1");
        // The search for "cat" keeps only the clipart tagged cat-drawing.
        Assert.Equal(new[] { first }, Cards(s).Select(c => c.appu));
        s.Run("wait 1", "click ClipartCardTemplate(Clone)");
        // The splash shows while the clipart loads.
        Assert.True(s.Shown("ClipLoadingSplash"));
        s.Run("wait 150");
        Assert.False(s.Shown("ClipLoadingSplash"));
        // The "state" command reports three strokes and one fill after the insert.
        Assert.Contains("lines=3 fills=1", s.Run("state"));
        var root = s.Find("LinesRoot").transform;
        var ends = Enumerable.Range(0, root.childCount).Select(i => root.GetChild(i).GetComponent<LineRenderer>()).Select(l => l.GetPosition(l.positionCount - 1));
        // The last point of each stroke under LinesRoot, written as "(x,y,0.0)" and joined with
        // '+', matches the uploaded zad.txt.
        Assert.Equal(File.ReadAllText(Served("cliparts.example/clipart/" + first + "/zad.txt")), string.Join("+", ends.Select(p => "(" + p.x + "," + p.y + ",0.0)")));
        // The group of the three strokes and the fill.
        Assert.Equal(4, Assert.Single(s.Normal.GroupsG).Count);
    }

    /// <summary>Frame 1 saved, frames 2 to 9 added, in the editor; then the publish scene.</summary>
    static void NineFrames(Session s)
    {
        // Only frame 1 is saved; the eight added frames are not.
        s.Run("click SaveButton", "wait 12");
        for (int i = 0; i < 8; i++) s.Run("click AddFrameButton");
        // ShareButton leads to the senda scene within 20 waits.
        Assert.Contains("scene senda", s.Run("click ShareButton", "wait 20"));
    }

    [Fact]
    public void PublishToGallery()
    {
        using var s = Editor();
        // Russian is set here, so the status texts below are in Russian.
        s.Run("click SettingsButton", "set LanguageDropdown Русский");
        NineFrames(s);
        var preview = s.Find("Preview");
        var steps = new List<int>();
        // Starting on frame 1, Prev stays at 1, then 2, 3, back to 2, and eight Next presses give
        // 3 to 9 and then stay at 9: twelve steps in all.
        foreach (var b in "PrevButton NextButton NextButton PrevButton".Split(' ').Concat(Enumerable.Repeat("NextButton", 8)))
        {
            s.Run("click " + b);
            steps.Add(preview.GetComponent<numka>().numa);
            // At every step the preview shows the very texture held in post.Pbyter.
            Assert.Same(s.Find("Uploader").GetComponent<post>().Pbyter, preview.GetComponent<RawImage>().texture);
        }
        Assert.Equal(new[] { 1, 2, 3, 2, 3, 4, 5, 6, 7, 8, 9, 9 }, steps);

        s.Run("set AuthorInput Ann", "set DescriptionInput A dog");
        // A step a frame: the sheet, the preview, the card.
        var texts = new[] { "click UploadButton", "wait 1", "wait 1", "wait 1" }.Select(c => { s.Run(c); return s.Text("StatusText"); }).ToArray();
        // One status text per frame: after the click, then after each of the first two waits.
        Assert.Equal(new[] { "Начинаем загрузку мультика на сервер...", "Мультфильм загружен.", "Кадр-превью успешно загружен." }, texts[..3]);
        Assert.StartsWith("Мультфильм загружен на сервер.", texts[3]);
        Assert.True(s.Shown("StatusPanel") && s.Shown("OpenPageButton"));

        var files = Directory.GetFiles(Served("cartoon-gallery.example/ru/animation")).Select(Path.GetFileName).ToList();
        var sheet = Image(File.ReadAllBytes(Served("cartoon-gallery.example/ru/animation/" + files.Single(f => !f.Contains("dubisa")))));
        var thumb = Image(File.ReadAllBytes(Served("cartoon-gallery.example/ru/animation/" + files.Single(f => f.Contains("dubisa")))));
        // The sheet has 8 columns of 682 = 5456 pixels and 2 rows of 358 = 716 pixels; the
        // thumbnail is one 682 x 358 frame.
        Assert.Equal((5456, 716, 682, 358), (sheet.width, sheet.height, thumb.width, thumb.height));
        // Frame 9 opens the second row; the rest of that row stays the blank sheet (captures are white).
        Assert.Equal(new[] { true, false, true, true }, new[] { (10, 10), (700, 10), (10, 400), (5000, 400) }.Select(p => sheet.GetPixel(p.Item1, p.Item2).r > 0.9f));
        string Card(string field) => File.ReadAllText(Served("cartoon-gallery.example/ru/animation/cards/1/" + field + ".txt"));
        // The card records 9 frames, the name, the author and the description.
        Assert.Equal(new[] { "9", "9", "Dog", "Ann", "A dog" }, new[] { "num", "cameraShotEst", "namem", "autorname", "opiso" }.Select(Card));
        // f[..^4] drops the last four characters of each file name; the two names match the card's
        // imagy and tmber fields in some order.
        Assert.Equal(files.Select(f => f[..^4]).Order(), new[] { Card("imagy"), Card("tmber") }.Order());
        // OpenPageButton opens the card's https address.
        Assert.Contains("OpenURL https://cartoon-gallery.example/ru/animation/cards/1\n", s.Run("click OpenPageButton"));

        using var e = Session.Editor();
        NineFrames(e);
        e.Run("click UploadButton", "wait 3");
        // Without a web root, the upload ends with the English error text, as this session keeps
        // the default language.
        Assert.Equal("An error occurred while uploading cartoon. Please check your Internet connection. ", e.Text("StatusText"));
        Assert.False(e.Shown("OpenPageButton"));
    }

    [Fact]
    public async Task ExportSheetAndGif()
    {
        // Two frames (frame 1 saved, so it has a capture) at 8 frames a second.
        using var s = Editor();
        // Frame 1 is saved and frame 2 is added, giving num 2 at speed 8 below.
        s.Run("click SettingsButton", "set SpeedSlider 8", "click SaveButton", "wait 12", "click AddFrameButton", "click ExportButton");
        // Each button works once: the second press sends nothing.
        s.Run("click SheetButton", "wait 2", "click SheetButton", "wait 2");
        // Single shows that the second press uploaded nothing.
        var sheet = Directory.GetFiles(Served("sprites.example/animation/temp")).Single();
        var image = Image(File.ReadAllBytes(sheet));
        // Two frames fill one row of 8 slots: 8 x 682 = 5456 wide and 358 high.
        Assert.Equal((5456, 358), (image.width, image.height));
        // The link carries the uploaded file's name without its extension.
        Assert.Contains("OpenURL https://sprites.example/animation/temp/printSpriteSheet.cgi?sheetname=" + Path.GetFileNameWithoutExtension(sheet) + "\n", s.Run("click SheetLink"));

        s.Run("click GifButton", "wait 3", "click GifButton", "wait 3");
        // One order folder, named like the uploaded .jpg.
        var order = Directory.GetDirectories(Served("animation-service.example/animation/temp/gif")).Single();
        var name = Path.GetFileName(order);
        Assert.True(File.Exists(Served("animation-service.example/animation/temp/" + name + ".jpg")));
        Assert.Equal(new[] { "2", "8", name }, new[] { "num", "speed", "sheetname" }.Select(f => File.ReadAllText(Path.Combine(order, f + ".txt"))));
        Assert.Contains("OpenURL https://animation-service.example/animation/temp/printGIF.cgi?sheetname=" + name + "&num=2&speed=8\n", s.Run("click GifLink"));
        // After success, both buttons stay disabled.
        Assert.All(new[] { "SheetButton", "GifButton" }, b => Assert.False(s.Find(b).GetComponent<Button>().interactable));
        Assert.False(s.Shown("SheetLabel") || s.Shown("GifLabel"));
        s.Run("click BackButton", "click SettingsButton", "wait 1");
        // The speed setting still reads 8 after going back and reopening the settings.
        Assert.Equal(8, s.Find("SpeedSlider").GetComponent<Slider>().value);

        // No frame saved yet (straight from the consent): a sheet of one blank row.
        using var n = new Session(web: web.Urls.First());
        // The export is reached straight from the consent screen, without entering the editor.
        n.Run("click AgreeButton", "click ExportButton", "click SheetButton", "wait 2");
        Assert.True(n.Shown("SheetLink"));

        // Uploads that fail end the wait; the buttons work again.
        using var e = Session.Editor();
        e.Run("click ExportButton", "click SheetButton", "click GifButton", "wait 3");
        // Neither the wait indicator nor the links are shown after the failure.
        Assert.False(e.Shown("SheetWait") || e.Shown("GifWait") || e.Shown("SheetLink") || e.Shown("GifLink"));
        Assert.True(e.Shown("SheetLabel") && e.Shown("GifLabel"));
        // Both buttons can be pressed again.
        Assert.All(new[] { "SheetButton", "GifButton" }, b => Assert.True(e.Find(b).GetComponent<Button>().interactable));
        // The sheet is sent, then the connection drops before the GIF order.
        using var d = Editor();
        // This session has the web root; the server is stopped only after the GIF button is
        // pressed.
        d.Run("click ExportButton", "click GifButton");
        await web.StopAsync();
        d.Run("wait 3");
        Assert.False(d.Shown("GifWait") || d.Shown("GifLink"));
        // The GIF button is enabled again after the connection is lost.
        Assert.True(d.Find("GifButton").GetComponent<Button>().interactable);
    }

    [Fact]
    public void Promotion()
    {
        using (var s = Editor())
        {
            s.Run("click GalleryButton", "wait 5");
            // With the server reachable, the gallery shows the promotion image and its frame.
            Assert.True(s.Shown("PromoButton") && s.Shown("PromoFrame"));
            var picture = s.Find("PromoButton").GetComponent<RawImage>().texture as Texture2D;
            // The loaded picture's first texel is white.
            Assert.Equal(Color.white, picture.GetPixel(0, 0));
            var link = File.ReadAllText(Served("www.promo-host.example/promo/2.txt"));
            // The button opens the address stored in promo/2.txt.
            Assert.Contains("OpenURL " + link + "\n", s.Run("click PromoButton"));
        }
        using var e = Session.Editor();
        e.Run("click GalleryButton", "wait 5");
        // Without a web root, neither promotion element is shown.
        Assert.False(e.Shown("PromoButton") || e.Shown("PromoFrame"));
    }
}
