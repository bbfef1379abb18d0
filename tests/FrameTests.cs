/*
 * Checks the editor's frames by drawing through Session commands and then reading the per-frame
 * files, named from cartoon, kind and frame number joined by dashes, along with the line objects
 * in the scene and fields of s.Normal. Vector opens a session and clicks VecPixSwitch and
 * OdinokkoButton before drawing; Items splits a file on '+', World maps screen pixels to world
 * points with the main camera, and Image decodes a saved picture. Waits follow saves and frame
 * switches before files are read.
 */
using UnityEngine;
using Xunit;

/// <summary>The editor's frames: save, add, switch, delete, onion skin, playback, clipart drafts, reopen, and the loader's rules.</summary>
public class FrameTests
{
    // One straight stroke with the single-segment tool, in screen pixels.
    static void Stroke(Session s, int x0, int y0, int x1, int y1) => s.Run($"down {x0} {y0}", $"drag {x1} {y1}", $"up {x1} {y1}");

    /// <summary>
    /// The caller owns and disposes the returned session; after these two clicks Stroke draws
    /// objects tagged line.
    /// </summary>
    static Session Vector(string cartoon = "Toon")
    {
        var s = Session.Editor(cartoon);
        s.Run("click VecPixSwitch", "click OdinokkoButton");
        return s;
    }

    static GameObject[] Lines() => GameObject.FindGameObjectsWithTag("line");
    /// <summary>
    /// Splits the whole file on '+', so an empty file gives one empty item and a trailing '+' an
    /// empty last item, which is why some asserts count only non-empty items.
    /// </summary>
    static string[] Items(Session s, string file) => File.ReadAllText(s.File(file)).Split('+');
    static Vector3 World(int x, int y) => Camera.main.ScreenToWorldPoint(new Vector3(x, y, 0));

    /// <summary>
    /// LoadImage replaces the 1 by 1 size with the decoded image's, and the assert names the file
    /// if decoding fails.
    /// </summary>
    static Texture2D Image(Session s, string file)
    {
        var t = new Texture2D(1, 1);
        Assert.True(t.LoadImage(File.ReadAllBytes(s.File(file))), file);
        return t;
    }

    [Fact]
    public void SaveFrame()
    {
        using var s = Vector();
        Stroke(s, 400, 300, 500, 300);
        Stroke(s, 500, 300, 500, 400);
        s.Run("click SaveButton", "wait 12");
        // Each item is one point written as (x,y,z); the asserts show gad holds stroke starts and
        // zad stroke ends, and the second start x equals the first end x because both strokes meet
        // at screen 500,300.
        var gad = Items(s, "Toon-gad-1").Select(i => i.Trim('(', ')').Split(',').Select(float.Parse).ToArray()).ToArray();
        var zad = Items(s, "Toon-zad-1").Select(i => i.Trim('(', ')').Split(',').Select(float.Parse).ToArray()).ToArray();
        Assert.Equal(World(400, 300).x, gad[0][0], 4);
        Assert.Equal(World(500, 400).y, zad[1][1], 4);
        Assert.Equal(gad[1][0], zad[0][0]);
        Assert.Equal(new[] { "RGBA(0.000, 0.000, 0.000, 1.000)", "RGBA(0.000, 0.000, 0.000, 1.000)" }, Items(s, "Toon-csad-1"));
        Assert.Equal(new[] { "0.1", "0.1" }, Items(s, "Toon-tolsti-1"));
        Assert.Equal(new[] { "0", "0" }, Items(s, "Toon-ugol-1"));
        Assert.Equal(new[] { "1", "2" }, Items(s, "Toon-so-1"));
        // The capture and the frame 1 thumbnail are both 682 pixels wide, and the screen file
        // starts with the PNG signature bytes.
        var capture = Image(s, "Toon--capt-1");
        Assert.Equal((682, 358), (capture.width, capture.height));
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(s.File("Toon--screen-1")).Take(4));
        Assert.Equal(682, s.Find("Frame1/ThumbImage").GetComponent<UnityEngine.UI.RawImage>().texture.width);
    }

    [Fact]
    public void AddFrame()
    {
        using var s = Vector();
        Stroke(s, 400, 300, 500, 300);
        s.Run("click AddFrameButton", "wait 20");
        Assert.Single(Items(s, "Toon-gad-1"), i => i != "");
        Assert.Equal((2, 2), (s.Normal.nfr, s.Normal.keyNum));
        Assert.Equal("", File.ReadAllText(s.File("Toon-gad-2")));
        Assert.True(s.Shown("Frame2"));
        Assert.Single(Lines());

        // With the auto-frame toggle on, a finished pixel stroke makes the next frame.
        s.Run("click VecPixSwitch", "click SettingsButton", "set AutoFrameToggle on", "down 600 400", "drag 620 400", "up 620 400");
        Assert.Equal((3, 3), (s.Normal.nfr, s.Normal.keyNum));
        Assert.True(s.Shown("Frame3") && File.Exists(s.File("Toon--screen-3")));

        // So does a finished edit of a stroke's end.
        s.Run("click VecPixSwitch", "click EditEndsButton", "down 450 300", "up 450 300", "down 400 300", "drag 420 320", "up 420 320", "wait 12");
        Assert.Equal((4, 4), (s.Normal.nfr, s.Normal.keyNum));
        Assert.True(s.Shown("Frame4") && File.Exists(s.File("Toon--screen-4")));
        Assert.Equal(2, File.ReadAllText(s.File("Toon-zad-4")).Split(',').Length - 1);

        // So does a camera shot, also after grouped strokes were deleted and the frame saved.
        s.Run("click OdinokkoButton");
        Stroke(s, 400, 330, 500, 330);
        // The selection rectangle from 380,280 to 610,340 covers both strokes at y 300 and 330,
        // which are grouped, deleted and saved before the camera shot.
        s.Run("click SelectButton", "down 380 280", "wait 20", "drag 610 340", "up 610 340", "wait 1", "click GroupButton", "click DeleteSelButton", "click SaveButton", "wait 12");
        s.Run("click CameraButton", "click ShootButton", "wait 12");
        Assert.Equal((5, 5), (s.Normal.nfr, s.Normal.keyNum));
        Assert.True(File.Exists(s.File("Toon-grp-5")));
    }

    [Fact]
    public void SwitchFrames()
    {
        using var s = Vector();
        Stroke(s, 400, 300, 500, 300);
        s.Run("click AddFrameButton", "wait 20");
        Stroke(s, 500, 300, 500, 400);
        s.Run("click VecPixSwitch", "click PencilButton", "down 700 200", "up 700 200");
        var paint = Camera.main.GetComponent<Paint>();
        // Maps the screen point linearly onto the paint texture, treating screen x from 148 and y
        // from 102 over 983 by 515 pixels as its 682 by 358: (700-148)*682/983 is about 382.97 and
        // (200-102)*358/515 about 68.12, so pixel (382, 68) is read.
        Color Dab() => paint.tex.GetPixel((int)((700 - 148) * 682 / 983f), (int)((200 - 102) * 358 / 515f));
        Assert.Equal(Color.black, Dab());
        // Each frame keeps its own pixel layer, so frame 1 is white at the dab, and leaving frame
        // 2 has saved its strokes file with two items.
        s.Run("click Frame1", "wait 20");
        Assert.Equal((1, 1), (s.Normal.keyNum, Lines().Length));
        Assert.Equal(Color.white, Dab());
        Assert.Equal(2, Items(s, "Toon-gad-2").Length);
        s.Run("click Frame2", "wait 2");
        Assert.Equal((2, 2), (s.Normal.keyNum, Lines().Length));
        Assert.Equal(Color.black, Dab());
    }

    [Fact]
    public void DeleteFrame()
    {
        using var s = Vector();
        for (int k = 1; k <= 3; k++)
        {
            Stroke(s, 300 + 100 * k, 300, 400 + 100 * k, 300);
            s.Run(k < 3 ? "click AddFrameButton" : "click SaveButton", "wait 20");
        }
        s.Run("click Frame2/DeleteFrame");
        Assert.True(s.Shown("DelFrameAlert"));
        Assert.Equal(3, s.Normal.nfr);
        s.Run("click DelFrameYes", "wait 2");
        Assert.Equal((2, 2), (s.Normal.nfr, s.Normal.keyNum));
        Assert.Equal(3, Items(s, "Toon-gad-2").Length);
        // Frame 3's files and thumbnail are gone after the delete, and a later share tells the
        // uploader there are two frames.
        Assert.False(File.Exists(s.File("Toon-gad-3")) || File.Exists(s.File("Toon--capt-3")) || s.Shown("Frame3"));
        Assert.Equal(3, Lines().Length);
        s.Run("click ShareButton", "wait 20");
        Assert.Equal(2, s.Find("Uploader").GetComponent<post>().nfr);
    }

    [Fact]
    public void OnionSkin()
    {
        using var s = Vector();
        s.Run("click OnionButton");
        Assert.False(s.Shown("OnionSkin"));
        s.Run("click OnionButton");
        Stroke(s, 400, 300, 500, 300);
        s.Run("click AddFrameButton", "wait 20", "click OnionButton", "wait 1");
        // Once shown, the skin holds one object tagged prew, parented to OnionSkin, whose line
        // starts with an alpha under 0.5.
        var skin = GameObject.FindGameObjectsWithTag("prew");
        Assert.Single(skin);
        Assert.Equal("OnionSkin", skin[0].transform.parent.gameObject.name);
        Assert.True(skin[0].GetComponent<LineRenderer>().startColor.a < 0.5f);
        s.Run("click OnionButton");
        Assert.False(s.Shown("OnionSkin"));
    }

    [Fact]
    public void PlayAndStop()
    {
        using var s = Vector();
        for (int k = 1; k <= 3; k++)
        {
            Stroke(s, 300 + 50 * k, 300, 330 + 50 * k, 300);
            if (k < 3) s.Run("click AddFrameButton", "wait 20");
        }
        s.Run("click SettingsButton", "set SpeedSlider 12", "click SettingsButton");
        Assert.Equal("12", s.Pref("Toon-speed"));
        s.Run("click PlayButton", "wait 14");
        Assert.Equal(3, Items(s, "Toon-gad-3").Length);
        var seen = new List<(int, int)>();
        // Fifteen single waits record the frame shown and the line count: all three frames appear,
        // each frame shows as many lines as its number, and frame 2 is seen exactly 5 times, one
        // third of the 15.
        for (int i = 0; i < 15; i++)
        {
            s.Run("wait 1");
            seen.Add((s.Normal.keyNum, Lines().Length));
        }
        Assert.Equal(new[] { 1, 2, 3 }, seen.Select(f => f.Item1).Distinct().OrderBy(k => k));
        Assert.All(seen, f => Assert.Equal(f.Item1, f.Item2));
        Assert.Equal(5, seen.Count(f => f.Item1 == 2));
        s.Run("click StopButton", "wait 2");
        Assert.Equal((0, s.Normal.keyNum), (s.Normal.playM, Lines().Length));
        Assert.True(s.Shown("PlayButton"));
    }

    [Fact]
    public void ClipartDrafts()
    {
        using var s = Session.Editor("Toon");
        s.Run("click ClipartTab", "click OdinokkoButton");
        Assert.Equal((1, 1), (s.Normal.Tthumba, s.Normal.vectPixel.GetComponent<vectPixel>().a));
        Assert.True(s.Shown("ClipartDraftsPanel") && !s.Shown("FramesPanel"));
        // In the clipart tab the auto-frame toggle does not stay on, and a save writes draft files
        // prefixed clipart-T instead of frame files.
        s.Run("set AutoFrameToggle on");
        Assert.False(s.Normal.automatico.isOn);
        Stroke(s, 400, 300, 500, 300);
        s.Run("click SaveButton", "wait 12");
        Assert.Single(Items(s, "clipart-Tgad-1"), i => i != "");
        Assert.True(File.Exists(s.File("clipart-T-capt-1")));
        s.Run("click Draft2", "wait 2");
        Assert.Empty(Lines());
        s.Run("click Draft1", "wait 2");
        Assert.Single(Lines());
        s.Run("click Draft1/DeleteDraft", "wait 1");
        Assert.False(File.Exists(s.File("clipart-Tgad-1")) || File.Exists(s.File("clipart-T-capt-1")));
        Assert.Empty(Lines());
        s.Run("click FramesTab", "wait 2");
        Assert.Equal((0, 1), (s.Normal.Tthumba, s.Normal.keyNum));
        Assert.True(s.Shown("FramesPanel"));
        // An auto-frame camera shot there writes the cartoon's next frame, not a draft.
        s.Run("click SettingsButton", "set AutoFrameToggle on", "click CameraButton", "click ShootButton", "wait 12");
        Assert.False(File.Exists(s.File("clipart-Tgad-2")));
    }

    [Fact]
    public void ReopenCartoon()
    {
        using var s = Vector();
        var corners = new[] { (400, 300), (600, 300), (600, 450), (400, 450), (400, 300) };
        for (int i = 0; i < 4; i++) Stroke(s, corners[i].Item1, corners[i].Item2, corners[i + 1].Item1, corners[i + 1].Item2);
        s.Run("click VecFillModeButton", "down 500 300", "up 500 300", "wait 2");
        s.Run("click SelectButton", "down 380 280", "wait 20", "drag 610 320", "up 610 320", "wait 1", "click GroupButton");
        s.Run("click AddFrameButton", "wait 20", "click OdinokkoButton");
        Stroke(s, 800, 300, 900, 300);
        s.Run("click SaveButton", "wait 12");
        Assert.Equal((2, 5, 1), (s.Normal.keyNum, Lines().Length, s.Normal.GroupsG.Count));
        int members = s.Normal.GroupsG[0].Count;

        // Reopening from the gallery starts on frame 1 with its four strokes, one fill tagged zal
        // and one group of the same size as before; frame 2 then brings the fifth line.
        s.Run("click GalleryButton", "wait 1", "click OpenButton#1", "wait 2");
        Assert.Equal((1, 4, 1), (s.Normal.keyNum, Lines().Length, GameObject.FindGameObjectsWithTag("zal").Length));
        Assert.Equal(members, s.Normal.GroupsG.Single().Count);
        Assert.Equal(8, s.Normal.Zal.Single().Count);
        s.Run("click Frame2", "wait 2");
        Assert.Equal((5, 1, 1), (Lines().Length, s.Normal.Zobj.Count, s.Normal.GroupsG.Count));
    }

    [Fact]
    public void LoaderRules()
    {
        using var s = Session.Editor("Rules");
        // As the app may leave them: a trailing '+' (one stroke), no colours, no counts, qsave's
        // group format, a fill with a trailing '*' and no placement files.
        File.WriteAllText(s.File("Rules-gad-1"), "(0,0,0.0)+(2,0,0.0)+");
        File.WriteAllText(s.File("Rules-zad-1"), "(2,0,0.0)+(2,2,0.0)+");
        File.Delete(s.File("Rules-obj-1"));
        File.WriteAllText(s.File("Rules-grp-1"), "((2.00, 0.00)*(0.00, 0.00))*((2.00, 2.00)*(2.00, 0.00))|((9.00, 9.00)*(8.00, 8.00))");
        File.WriteAllText(s.File("Rules-zal-1"), "(0,0)*(2,0)*(2,2)*+");
        File.Delete(s.File("Rules-zalpos-1"));
        s.Run("click GalleryButton", "wait 1", "click OpenButton#1", "wait 2");
        var lines = Lines().Select(l => l.GetComponent<LineRenderer>()).ToList();
        Assert.Equal(2, lines.Count);
        // With no colour file each stroke comes back black, with two points taken from its start
        // and end items.
        Assert.All(lines, l => Assert.Equal((2, Color.black), (l.positionCount, l.startColor)));
        Assert.Equal(new Vector3(2, 2, 0), lines[1].GetPosition(1));
        // The group text lists both strokes with their endpoints reversed, plus a part after '|'
        // whose points match no stroke, yet exactly one group of two members is loaded.
        Assert.Equal(2, s.Normal.GroupsG.Single().Count);
        var fill = GameObject.FindGameObjectWithTag("zal");
        // The trailing '*' adds no point, leaving a three-point collider, and the fill sits at the
        // triangle's centroid: ((0+2+2)/3, (0+0+2)/3) = (4/3, 2/3).
        Assert.Equal(new Vector3(4 / 3f, 2 / 3f, 0), fill.transform.position);
        Assert.Equal(3, fill.GetComponent<PolygonCollider2D>().points.Length);
    }
}
