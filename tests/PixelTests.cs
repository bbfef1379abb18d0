using UnityEngine;
using Xunit;

/// <summary>The pixel layer in the editor's pixel mode: brushes, bucket, eyedropper, eraser, copy and paste, background, colours.</summary>
public class PixelTests
{
    static readonly Color Red = new Color(1, 0, 0);
    static Texture2D Tex => Camera.main.GetComponent<Paint>().tex;
    static Color Px(int x, int y) => Tex.GetPixel(x, y);

    // The screen point of a texel's centre: the 682x358 canvas lies on 148.96..1131.04 x 102.24..617.76.
    static string At(string verb, int x, int y) => FormattableString.Invariant($"{verb} {149.68f + 1.44f * x} {102.96f + 1.44f * y}");

    // A held press that moves through the points, a frame each.
    static string[] Path(params (int x, int y)[] p) =>
        p.Select((q, i) => At(i == 0 ? "down" : "drag", q.x, q.y)).Append(At("up", p[^1].x, p[^1].y)).ToArray();

    static string[] Line(int y, int x0, int x1) => Path((x0, y), ((x0 * 2 + x1) / 3, y), ((x0 + x1 * 2) / 3, y), (x1, y));
    static string[] Tap(int x, int y) => new[] { At("down", x, y), "wait 2", At("up", x, y) };

    static Color[] Image(Session s, string name) { var t = new Texture2D(1, 1); t.LoadImage(File.ReadAllBytes(s.File(name))); return t.GetPixels(); }

    // Indices of the texels that differ from before.
    static List<int> Changed(Color[] before) { var now = Tex.GetPixels(); return Enumerable.Range(0, now.Length).Where(k => now[k] != before[k]).ToList(); }

    [Fact]
    public void BrushesSizesAndSave()
    {
        using var s = Session.Editor("Dog");
        var paint = Camera.main.GetComponent<Paint>();
        s.Run("click PencilButton", "click BrushPanelButton", "click BrushButton");
        // Brush 8 from the brush button, then 9, 10 and 0 to 7 from the shape button.
        for (int i = 0; i < 11; i++)
        {
            int y = 20 + 30 * i, brush = paint.brushNum;
            var before = Tex.GetPixels();
            s.Run(Line(y, 40, 160));
            var changed = Changed(before);
            Assert.True(changed.Count > 100, "brush " + brush);
            Assert.InRange(changed.Min(k => k % 682), 0, 45);
            Assert.InRange(changed.Max(k => k % 682), 115, 200);
            Assert.All(changed, k => Assert.InRange(k / 682 - y, -45, 45));
            Assert.Equal(brush == 2, changed.Any(k => Tex.GetPixel(k % 682, k / 682) != Color.black));
            if (brush == 0)
            {
                // The 10x10 square (width 0.5 x tval 10) along the path and nothing else.
                Assert.Equal(129 * 10, changed.Count);
                Assert.All(changed, k => Assert.InRange(k / 682 - y, -4, 5));
            }
            s.Run("click BrushFormPixButton");
        }

        // The size button sets the width: the disc of brush 8 is 11 texels thick at width 0.6, 39 at 2.
        s.Run("click BrushButton", "click BrushSizePixButton");
        s.Run(Line(60, 300, 500));
        s.Run("set WidthSlider 2");
        s.Run(Line(200, 300, 500));
        Assert.Equal(11, Enumerable.Range(0, 358).Count(y => Px(400, y) == Color.black && y < 130));
        Assert.Equal(39, Enumerable.Range(0, 358).Count(y => Px(400, y) == Color.black && y > 130));

        // A single dab must fit inside the canvas; along the edge only the joining line paints.
        var old = Tex.GetPixels();
        s.Run(Tap(10, 340));
        Assert.Empty(Changed(old));
        s.Run(Line(350, 300, 600));
        Assert.Equal(Color.black, Px(450, 357));

        s.Run("click SaveButton", "wait 15");
        Assert.Equal(Tex.GetPixels(), Image(s, "Dog--screen-1"));
    }

    [Fact]
    public void BucketFillsInsideOutline()
    {
        using var s = Session.Editor("Dog");
        s.Run(Path((100, 100), (200, 100), (200, 200), (100, 200), (100, 100)));
        s.Run("click ColourPanelButton", "click RedSwatch", "click FillButton");
        s.Run(Tap(150, 150));
        var red = Enumerable.Range(0, 682 * 358).Where(k => Px(k % 682, k / 682) == Red).ToList();
        Assert.All(red, k => { Assert.InRange(k % 682, 100, 200); Assert.InRange(k / 682, 100, 200); });
        Assert.Equal(new[] { Red, Red, Color.black, Color.white, Color.white }, new[] { Px(106, 106), Px(194, 194), Px(150, 100), Px(50, 150), Px(300, 300) });
    }

    [Fact]
    public void EyedropperTakesColour()
    {
        using var s = Session.Editor("Dog");
        s.Run("click ColourPanelButton", "click RedSwatch");
        s.Run(Line(100, 100, 200));
        s.Run("click ColourPanelButton", "click BlueSwatch", "click PickerButton");
        s.Run(Tap(150, 100));
        Assert.Equal(Red, s.Normal.colima.color);
        s.Run("click PencilButton");
        s.Run(Line(200, 100, 200));
        Assert.Equal(Red, Px(150, 200));
    }

    [Fact]
    public void EraserPaintsWhiteThenGivesBack()
    {
        using var s = Session.Editor("Dog");
        s.Run(Line(100, 100, 300));
        s.Run("click EraserButton");
        s.Run(Path((200, 60), (200, 100), (200, 140)));
        // Brush 0: a 10 texel wide white square stroke across the black line.
        Assert.Equal(new[] { Color.white, Color.white, Color.black, Color.black }, new[] { Px(196, 100), Px(205, 100), Px(195, 100), Px(206, 100) });
        s.Run("click EraserButton");
        s.Run(Tap(400, 200));
        // Black again, and brush 8's disc leaves the square's corner.
        Assert.Equal(new[] { Color.black, Color.white }, new[] { Px(400, 200), Px(396, 196) });
        // White taken with the eyedropper stays the brush colour when the eraser is off.
        s.Run("click PickerButton");
        s.Run(Tap(600, 300));
        s.Run("click PencilButton");
        s.Run(Path((250, 60), (250, 100), (250, 140)));
        Assert.Equal(Color.white, Px(250, 100));
    }

    [Fact]
    public void CopyAndPasteRectangle()
    {
        using var s = Session.Editor("Dog");
        s.Run(Line(100, 100, 120));
        s.Run("click SaveButton", "wait 15");
        // The saved frame opens again with empty undo lists.
        s.Restart();
        s.Run("click SelectButton", At("down", 90, 90), "wait 25", At("drag", 130, 110), At("up", 130, 110), "wait 3");
        s.Run(Path((110, 100), (160, 150), (210, 200)));
        Assert.Equal(5, s.Normal.mode);
        s.Run(Tap(400, 300));
        Assert.Equal(new[] { Color.black, Color.black, Color.white }, new[] { Px(100, 100), Px(200, 200), Px(150, 150) });
        s.Run("click UndoButton");
        Assert.Equal(new[] { Color.black, Color.white }, new[] { Px(100, 100), Px(200, 200) });
    }

    [Fact]
    public void CameraShotAndClearBackground()
    {
        using var s = Session.Editor("Dog");
        var white = Enumerable.Repeat(Color.white, 682 * 358).ToArray();
        s.Run(Line(100, 100, 300));
        s.Run("click CameraButton");
        Assert.True(s.Shown("WebcamQuad") && s.Shown("ShootButton"));
        var live = (WebCamTexture)s.Find("WebcamQuad").GetComponent<Renderer>().material.mainTexture;
        Assert.True(live.isPlaying);
        // The stand-in camera's picture is blank: the shot makes the whole layer white and saves the frame.
        s.Run("click ShootButton", "wait 15");
        Assert.Equal(white, Tex.GetPixels());
        Assert.Equal(white, Image(s, "Dog--screen-1"));
        Assert.True(new FileInfo(s.File("Dog--capt-1")).Length > 0);
        s.Run("click CameraButton");
        Assert.False(s.Shown("WebcamQuad") || s.Shown("ShootButton"));
        // Off releases the device.
        Assert.False(live.isPlaying);

        // With a background shot the clear button is on: it writes a white layer and shows it.
        s.Run(Line(100, 100, 300));
        s.Run("click DelBgButton");
        Assert.Equal(white, Image(s, "Dog--screen-1"));
        Assert.Equal(white, Tex.GetPixels());
        Assert.Same(Tex, s.Find("CanvasQuad").GetComponent<Renderer>().material.mainTexture);
    }

    [Fact]
    public void ColourTypes()
    {
        using var s = Session.Editor("Dog");
        var green = new Color(0, 1, 0);
        List<Color> Stroke(int y) { var before = Tex.GetPixels(); s.Run(Line(y, 100, 400)); return Changed(before).Select(k => Px(k % 682, k / 682)).Distinct().ToList(); }
        s.Run("click ColourPanelButton", "click GreenSwatch");
        Assert.Equal(new[] { green }, Stroke(30));
        s.Run("click ColourPanelButton", "click ColourTypeButton");
        Assert.True(Stroke(90).Count > 2);
        s.Run("click ColourTypeButton");
        var ramp = Stroke(150);
        Assert.True(ramp.Count > 1 && ramp.All(c => c.g == 1 && c.b == 0));
        s.Run("click ColourTypeButton");
        Assert.Equal(new[] { green }, Stroke(210));
        s.Run("click RandColourButton3");
        // The grey levels 0, 0.5, 1 and 1.5 a frame: on white only the dark ones show.
        var grey = Stroke(270);
        Assert.True(grey.Count > 0 && grey.All(c => c.r == c.g && c.g == c.b));
        s.Run("click RandColourButton0");
        Assert.Equal(new[] { green }, Stroke(330));
    }
}
