/*
 * Tests of the editor's vector mode, each in a fresh Session opened by Vector(). Pointer commands
 * are typed as screen pixels, and results are read from the LineRenderer objects tagged "line",
 * compared in world space through W(). Most checks use exact equality on positions, so they only
 * hold for points a stroke was drawn from and then moved by whole pixel offsets. Near() is kept
 * for the cases the tests treat as inexact. The order of Lines() carries meaning: index 0 is read
 * as the earliest stroke and ^1 as the newest.
 */
using UnityEngine;
using Xunit;

/// <summary>The editor's vector side: line tools, style, selection, stroke ends, groups, fill, eraser and undo.</summary>
public class VectorTests
{
    /// <summary>
    /// The three-argument Color constructor leaves alpha at 1, so these compare equal to opaque
    /// stroke colours.
    /// </summary>
    static readonly Color Red = new Color(1, 0, 0), Green = new Color(0, 1, 0), Blue = new Color(0, 0, 1);

    /// <summary>
    /// Session.Editor opens a new cartoon "Toon" in pixel mode, and the VecPixSwitch click moves it
    /// to vector mode; the caller owns the session and must dispose it.
    /// </summary>
    static Session Vector()
    {
        var s = Session.Editor("Toon");
        s.Run("click VecPixSwitch");
        return s;
    }

    /// <summary>
    /// OdinokkoButton is clicked before every stroke, so each call makes one segment from (x0, y0)
    /// to (x1, y1), as DrawWithLineTools checks for that tool.
    /// </summary>
    static void Stroke(Session s, int x0, int y0, int x1, int y1) => s.Run("click OdinokkoButton", $"down {x0} {y0}", $"drag {x1} {y1}", $"up {x1} {y1}");

    // A held drag of the select tool from one corner to the other.
    static void Select(Session s, int x0, int y0, int x1, int y1) => s.Run("click SelectButton", $"down {x0} {y0}", "wait 20", $"drag {x1} {y1}", $"up {x1} {y1}", "wait 1");

    /// <summary>
    /// The z value is reset to 0 after ScreenToWorldPoint so the point can be compared with stroke
    /// positions, which these tests read as lying in the z = 0 plane.
    /// </summary>
    static Vector3 W(int x, int y) { var p = Camera.main.ScreenToWorldPoint(new Vector3(x, y, 0)); p.z = 0; return p; }
    /// <summary>
    /// FindGameObjectsWithTag only returns active objects, so strokes hidden by delete drop out of
    /// the list; the sort by sortingOrder is what the [0] and [^1] indexing in the tests depends
    /// on.
    /// </summary>
    static LineRenderer[] Lines() => GameObject.FindGameObjectsWithTag("line").Select(l => l.GetComponent<LineRenderer>()).OrderBy(l => l.sortingOrder).ToArray();
    /// <summary>
    /// Single throws when no stroke, or more than one, starts exactly at that screen point, so
    /// callers use it only on strokes whose start has not moved.
    /// </summary>
    static LineRenderer At(int x0, int y0) => Lines().Single(l => l.GetPosition(0) == W(x0, y0));
    /// <summary>
    /// The live selection list kept by the addsel component on the selector object.
    /// </summary>
    static List<GameObject> Selected(Session s) => s.Normal.selector.GetComponent<addsel>().selectedUnits;
    /// <summary>
    /// The 1e-3 tolerance is for positions reached through moves and pastes, which the tests do not
    /// compare exactly.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual);

    [Fact]
    public void DrawWithLineTools()
    {
        using var s = Vector();
        // Ten drag commands, 20 pixels apart; for y = 300 they run from "drag 320 300" to "drag
        // 500 300".
        string Drag(int y) => string.Join("\n", Enumerable.Range(1, 10).Select(i => $"drag {300 + 20 * i} {y}"));
        foreach (var c in ("down 300 300\n" + Drag(300) + "\nup 520 300").Split('\n')) s.Run(c);
        var chain = Lines();
        // The default tool breaks one long drag into several segments, and at least four are
        // expected from the ten drags.
        Assert.True(chain.Length >= 4);
        Near(W(300, 300), chain[0].GetPosition(0));
        // Segments chain exactly: each one starts at the previous one's end position, with no gap.
        for (int i = 1; i < chain.Length; i++) Assert.Equal(chain[i - 1].GetPosition(1), chain[i].GetPosition(0));
        // The default style is black at width 0.1, and every new segment is placed under
        // LinesRoot.
        Assert.All(chain, l => Assert.Equal((Color.black, 0.1f, "LinesRoot"), (l.startColor, l.startWidth, l.transform.parent.gameObject.name)));

        // SelectButton followed by PropuskButton puts normal into mode 1, which is checked before
        // drawing.
        s.Run("click SelectButton", "click PropuskButton");
        Assert.Equal(1, s.Normal.mode);
        foreach (var c in ("down 300 400\n" + Drag(400) + "\nup 520 400").Split('\n')) s.Run(c);
        // In this mode, the same drag adds at least one segment but fewer than the first chain
        // has.
        Assert.InRange(Lines().Length - chain.Length, 1, chain.Length - 1);

        // Both tools make exactly one segment, whatever the drags in between, running from the
        // press point to the release point and carrying a PolygonCollider2D with at least one
        // path.
        foreach (var tool in new[] { "OdinokkoButton", "SopliButton" })
        {
            int before = Lines().Length;
            s.Run("click " + tool, "down 300 500", "drag 350 520", "drag 400 550", "up 400 550");
            var single = Lines()[^1];
            Assert.Equal(before + 1, Lines().Length);
            Assert.Equal((W(300, 500), W(400, 550)), (single.GetPosition(0), single.GetPosition(1)));
            Assert.True(single.GetComponent<PolygonCollider2D>().pathCount > 0);
        }

        // The random colour and random width options are set before the drag; the press is never
        // released and the session is disposed while it is still held.
        s.Run("click ColourPanelButton", "click RandColourButton1", "click RandTolstButton", "click SelectButton", "click PlainLineButton", "down 300 600");
        for (int x = 320; x <= 460; x += 20) s.Run($"drag {x} 600");
        // Strokes from this run are found by the exact world y of row 600 at their first point.
        var random = Lines().Where(l => l.GetPosition(0).y == W(0, 600).y).ToList();
        // More than one colour and more than one width among them show that both random options
        // took effect.
        Assert.True(random.Select(l => l.startColor).Distinct().Count() > 1 && random.Select(l => l.startWidth).Distinct().Count() > 1);
    }

    [Fact]
    public void StrokeStyle()
    {
        using var s = Vector();
        // Style changes are read from the LineRenderer on normal's line object, not from any drawn
        // stroke.
        var template = s.Normal.line.GetComponent<LineRenderer>();
        s.Run("click ColourPanelButton", "click RedSwatch");
        // A swatch sets the template's start colour and the colima colour together.
        Assert.Equal((Red, Red), (template.startColor, s.Normal.colima.color));
        // After GradEnd, the next swatch sets the end colour only, so start stays red and end
        // becomes green.
        s.Run("click GradientButton", "click ColourPanelButton", "click GreenSwatch", "click GradEnd", "click GradientClose");
        Assert.Equal((Red, Green), (template.startColor, template.endColor));
        s.Run("click OpacityButton");
        // The comparison uses four decimal places, since alpha values are not compared exactly.
        Assert.Equal(0.1f, template.startColor.a, 4);
        s.Run("set AlphaSlider 0.5");
        Assert.Equal(0.5f, template.startColor.a, 4);
        s.Run("click ColourPanelButton", "click MaterialButton", "click CloseColourButton");
        // Choosing MaterialButton leaves the template's start alpha at exactly 0.
        Assert.Equal(0, template.startColor.a);
        // The width is read before the brush panel clicks, so the check below measures their
        // combined change.
        float width = s.Normal.tolsti.value;
        s.Run("click BrushPanelButton", "click CapButton", "click BrushSizeVectButton", "set StartWidthSlider 0.3", "set EndWidthSlider 0.4");
        // CapButton gives 5 cap vertices, and the two sliders set the start and end widths
        // independently.
        Assert.Equal((5, 0.3f, 0.4f), (template.numCapVertices, template.startWidth, template.endWidth));
        // After these clicks, tolsti is 0.1 above the value read before them.
        Assert.Equal(width + 0.1f, s.Normal.tolsti.value, 4);

        // With a selection, the swatch and the width sliders change the selected strokes too (undo entries).
        s.Run("click CloseBrushButton", "set AlphaSlider 1");
        // Two parallel strokes 200 pixels apart; the selection box below takes only the upper one.
        Stroke(s, 400, 300, 500, 300);
        Stroke(s, 400, 500, 500, 500);
        Select(s, 380, 280, 520, 320);
        s.Run("click ColourPanelButton", "click BlueSwatch");
        // Only the selected stroke is recoloured, and the stroke outside the box keeps its colour.
        Assert.Equal(Blue, At(400, 300).startColor);
        Assert.NotEqual(Blue, At(400, 500).startColor);
        // The recolour of the selection adds an undo entry whose kind is 6.
        Assert.Equal(6, s.Normal.undtype[^1]);
        // A slider drag ends with a release, which lets the next drag record its own undo entry.
        s.Run("click BrushPanelButton", "up 1000 650", "set StartWidthSlider 0.2", "set EndWidthSlider 0.25");
        // The two slider values reach the selected stroke as its start and end widths.
        Assert.Equal((0.2f, 0.25f), (At(400, 300).startWidth, At(400, 300).endWidth));
        // Each slider drag adds its own entry, and TakeLast gives them oldest first: 12, then 11.
        Assert.Equal(new[] { 12, 11 }, s.Normal.undtype.TakeLast(2));
    }

    [Fact]
    public void SelectAndTransform()
    {
        using var s = Vector();
        // These two strokes chain at (500, 300), and the third stands apart so it can show what
        // the selection leaves out.
        Stroke(s, 400, 300, 500, 300);
        Stroke(s, 500, 300, 500, 400);
        Stroke(s, 800, 300, 900, 300);
        // The box covers both chained strokes but not the one at x = 800.
        Select(s, 380, 280, 520, 420);
        Assert.Equal(2, Selected(s).Count);
        Assert.DoesNotContain(At(800, 300).gameObject, Selected(s));

        // Drag the selection 100 pixels right; a tap on the background puts it down there.
        s.Run("down 450 350", "drag 500 350", "drag 550 350", "up 550 350", "down 1000 600", "up 1000 600");
        // The drag runs from x = 450 to 550, a shift of +100 pixels: (400, 300) becomes (500,
        // 300), (500, 400) becomes (600, 400), and the unselected stroke stays where it was.
        Assert.Equal(W(500, 300), Lines()[0].GetPosition(0));
        Assert.Equal(W(600, 400), Lines()[1].GetPosition(1));
        Assert.Equal(W(800, 300), Lines()[2].GetPosition(0));

        // The pick tool takes the tapped stroke and those chained to it; delete hides them.
        s.Run("click PickStrokeButton", "down 550 300", "up 550 300");
        // The tap at (550, 300) hits the moved first stroke, and the stroke chained to it is taken
        // along, giving a count of 2.
        Assert.Equal(2, Selected(s).Count);
        s.Run("click DeleteSelButton");
        // Only the stroke at x = 800 is still active after the delete.
        Assert.Single(Lines());

        Select(s, 780, 280, 920, 320);
        s.Run("click PhysicsButton");
        // PhysicsButton adds a Rigidbody2D to the selected stroke.
        Assert.NotNull(At(800, 300).GetComponent<Rigidbody2D>());
        // The background tap drops the selection before the same stroke is picked again, so
        // IsolateButton acts on that stroke alone and turns off its collider.
        s.Run("down 1000 600", "up 1000 600", "click PickStrokeButton", "down 850 300", "up 850 300", "click IsolateButton");
        Assert.False(At(800, 300).GetComponent<PolygonCollider2D>().enabled);

        // The copy button lifts the selection as a press on it does; put down, the stroke stays.
        Stroke(s, 400, 500, 500, 500);
        // The box takes only the new stroke at y = 500.
        Select(s, 380, 480, 520, 520);
        s.Run("click CopyButton", "wait 2", "down 450 500", "drag 450 550", "up 450 550", "down 1000 600", "up 1000 600");
        // The newest stroke is the copy, moved 50 pixels down to start near (400, 550); the
        // original stroke stays at y = 500.
        Near(W(400, 550), Lines()[^1].GetPosition(0));
    }

    [Fact]
    public void RotateAndScale()
    {
        using var s = Vector();
        // Two identical L shapes; index 0 is the first stroke of the left L, and index 2 is the
        // first stroke of the right L.
        foreach (int x in new[] { 400, 800 })
        {
            Stroke(s, x, 300, x + 100, 300);
            Stroke(s, x + 100, 300, x + 100, 400);
        }
        // The rotate and scale tools follow the pointer while it is over the selection.
        Select(s, 380, 280, 520, 420);
        // The drag starts at (510, 350), inside the selection, and moves down the screen.
        s.Run("click RotateButton", "down 510 350", "drag 505 380", "drag 500 410", "up 500 410", "wait 3");
        var turned = Lines()[0];
        // The start point's y has moved beyond two decimal places, so the stroke has turned.
        Assert.NotEqual(W(400, 300).y, turned.GetPosition(0).y, 2);
        // The stroke's length stays the same to two decimals, so rotation keeps each stroke's
        // shape.
        Assert.Equal((W(500, 300) - W(400, 300)).magnitude, (turned.GetPosition(1) - turned.GetPosition(0)).magnitude, 2);
        Select(s, 780, 280, 920, 420);
        // The drag from (850, 350) to (870, 370) moves outward from inside the selection.
        s.Run("click ScaleButton", "down 850 350", "drag 860 360", "drag 870 370", "up 870 370", "wait 3");
        var length = (Lines()[2].GetPosition(1) - Lines()[2].GetPosition(0)).magnitude;
        // The stroke grows by at least 0.5 world units, but to less than ten times its drawn
        // length.
        Assert.InRange(length, (W(900, 300) - W(800, 300)).magnitude + 0.5f, 10 * (W(900, 300) - W(800, 300)).magnitude);
    }

    [Fact]
    public void EditEndsAndJoin()
    {
        using var s = Vector();
        Stroke(s, 400, 300, 500, 300);
        Stroke(s, 500, 300, 500, 400);
        // The edit-ends tool shows both toggles as soon as it is chosen.
        s.Run("click EditEndsButton");
        Assert.True(s.Shown("MagnetToggle") && s.Shown("RingToggle"));
        // Tapping the middle of a stroke places poki1 on its first end and poki2 on its second.
        s.Run("down 450 300", "up 450 300");
        Assert.Equal((W(400, 300), W(500, 300)), (s.Normal.poki1.transform.position, s.Normal.poki2.transform.position));

        // Dragging an end takes the joined end along; the magnet snaps it onto an end within 0.2.
        s.Run("click MagnetToggle", "down 500 300", "drag 520 320", "drag 540 330", "up 540 330");
        // The dragged end lands exactly at the release point, so no snap took place here.
        Assert.Equal(W(540, 330), At(400, 300).GetPosition(1));
        // The start of the chained second stroke moves with it, so the chain stays closed.
        Assert.Equal(W(540, 330), Lines()[1].GetPosition(0));
        // The first stroke is selected again, and its start is dragged to (492, 396); that is an
        // (8, 4) pixel offset, about 9 pixels, from the second stroke's far end.
        s.Run("click MagnetToggle", "down 450 310", "up 450 310", "down 400 300", "drag 492 396", "up 492 396");
        // With the magnet on after the second toggle click, the end snaps to (500, 400) exactly.
        Assert.Equal(W(500, 400), Lines()[0].GetPosition(0));

        // With the ring set, only the dragged end moves.
        s.Run("click RingToggle", "down 540 330", "drag 560 340", "up 560 340");
        // The first stroke's end follows the pointer to (560, 340).
        Assert.Equal(W(560, 340), Lines()[0].GetPosition(1));
        // The second stroke's start stays at (540, 330), so the ring setting breaks the chain.
        Assert.Equal(W(540, 330), Lines()[1].GetPosition(0));

        // Join closes the gap between the loose ends of two selected strokes; undo opens it again.
        Select(s, 380, 280, 580, 420);
        // The join runs on the two strokes left loose by the ring drag.
        s.Run("click JoinLinesButton");
        // After the join, the first stroke's end and the second stroke's start are equal again.
        Assert.Equal(Lines()[0].GetPosition(1), Lines()[1].GetPosition(0));
        s.Run("click UndoButton");
        // One undo restores the gap at (560, 340).
        Assert.Equal(W(560, 340), Lines()[0].GetPosition(1));
    }

    [Fact]
    public void GroupAndUngroup()
    {
        using var s = Vector();
        Stroke(s, 400, 300, 500, 300);
        Stroke(s, 700, 300, 800, 300);
        Stroke(s, 400, 500, 500, 500);
        // The box spans both strokes at y = 300 but not the one at y = 500.
        Select(s, 380, 280, 820, 320);
        // The background tap drops the selection, so the pick below starts from nothing selected.
        s.Run("click GroupButton", "down 1000 600", "up 1000 600");
        // GroupsG holds one group with the two strokes.
        Assert.Equal(2, s.Normal.GroupsG.Single().Count);
        s.Run("click PickStrokeButton", "down 450 300", "up 450 300");
        // Picking one member of the group selects the whole group.
        Assert.Equal(2, Selected(s).Count);
        Assert.True(s.Shown("UngroupButton"));
        // After ungroup and a background tap, the same tap selects one stroke only.
        s.Run("click UngroupButton", "down 1000 600", "up 1000 600", "down 450 300", "up 450 300");
        // The list of groups is empty after ungroup.
        Assert.Empty(s.Normal.GroupsG);
        Assert.Single(Selected(s));
    }

    [Fact]
    public void VectorFill()
    {
        using var s = Vector();
        // The first corner is repeated at the end, so four strokes close the rectangle.
        var corners = new[] { (400, 300), (600, 300), (600, 450), (400, 450), (400, 300) };
        for (int i = 0; i < 4; i++) Stroke(s, corners[i].Item1, corners[i].Item2, corners[i + 1].Item1, corners[i + 1].Item2);
        // A tap outside the outline in fill mode creates no object tagged "zal".
        s.Run("click VecFillModeButton", "down 1000 600", "up 1000 600", "wait 4");
        Assert.Empty(GameObject.FindGameObjectsWithTag("zal"));
        s.Run("down 500 300", "up 500 300", "wait 2");
        // FindGameObjectWithTag returns the one fill made by the tap on the outline.
        var fill = GameObject.FindGameObjectWithTag("zal").GetComponent<MeshRenderer>();
        Assert.Equal(Color.black, fill.material.color);
        // The fill gets a lower sortingOrder than every stroke, so it is drawn below them.
        Assert.True(fill.sortingOrder < Lines().Min(l => l.sortingOrder));
        // The new fill adds an undo entry of kind 13.
        Assert.Equal(13, s.Normal.undtype[^1]);
        s.Run("click ColourPanelButton", "click RedSwatch", "click VecFillModeButton", "down 500 380", "up 500 380", "wait 2");
        // A second tap in fill mode recolours the existing fill to the current colour rather than
        // adding another one.
        Assert.Equal(Red, fill.material.color);
        // This recolour is logged as an entry of kind 8.
        Assert.Equal(8, s.Normal.undtype[^1]);
        // The pick tool puts the selector around a tapped fill, one unit larger than the fill.
        s.Run("click PickStrokeButton", "down 500 380", "up 500 380");
        // The selector's x scale is the fill's world width plus 1, compared to three decimal
        // places.
        Assert.Equal((W(600, 450) - W(400, 300)).x + 1, s.Normal.selector.transform.localScale.x, 3);

        s.Run("down 1000 600", "up 1000 600", "click PickStrokeButton", "down 400 400", "up 400 400", "click FillContourButton", "wait 2");
        // FillContourButton on a picked edge stroke adds a second fill.
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("zal").Length);
    }

    [Fact]
    public void VectorEraser()
    {
        using var s = Vector();
        Stroke(s, 400, 300, 500, 300);
        Stroke(s, 400, 500, 500, 500);
        // The vertical erase path at x = 450 runs from y = 250 to 360 in steps of 5, crossing only
        // the upper stroke.
        s.Run("click EraserButton", "down 450 250");
        for (int y = 260; y <= 360; y += 5) s.Run($"drag 450 {y}");
        s.Run("up 450 360");
        // Only the stroke at y = 500 is left.
        Assert.Equal(W(400, 500), Lines().Single().GetPosition(0));
        // The entry just before the last one has kind 2.
        Assert.Equal(2, s.Normal.undtype[^2]);
    }

    [Fact]
    public void UndoEachKind()
    {
        using var s = Vector();
        Stroke(s, 400, 300, 500, 300);
        Stroke(s, 500, 300, 500, 400);
        Stroke(s, 700, 300, 800, 300);
        // One undo removes the newest stroke, the one at x = 700.
        s.Run("click UndoButton");
        Assert.Equal(2, Lines().Length);

        s.Run("click EditEndsButton", "down 450 300", "up 450 300", "down 400 300", "drag 420 280", "up 420 280", "click UndoButton");
        // Undo puts the dragged end back at (400, 300).
        Assert.Equal(W(400, 300), Lines()[0].GetPosition(0));

        Select(s, 380, 280, 520, 420);
        s.Run("down 450 350", "drag 500 350", "up 500 350", "down 1000 600", "up 1000 600", "click UndoButton");
        // Undo reverts a move that has already been put down.
        Assert.Equal(W(400, 300), Lines()[0].GetPosition(0));

        Select(s, 380, 280, 520, 420);
        s.Run("click ColourPanelButton", "click RedSwatch", "click UndoButton");
        // Undo reverts the recolour of the selection.
        Assert.Equal(Color.black, Lines()[0].startColor);
        s.Run("click BrushPanelButton", "set EndWidthSlider 0.5", "click UndoButton");
        // Undo brings the end width back to the default 0.1.
        Assert.Equal(0.1f, Lines()[0].endWidth);
        s.Run("click DeleteSelButton");
        // Deleting the selected strokes hides both of them.
        Assert.Empty(Lines());
        s.Run("click UndoButton");
        // Undo brings back both deleted strokes.
        Assert.Equal(2, Lines().Length);

        Stroke(s, 600, 450, 400, 450);
        Stroke(s, 400, 450, 400, 300);
        s.Run("click VecFillModeButton", "down 500 450", "up 500 450", "wait 2", "click UndoButton");
        // Whatever fill the tap made, one undo leaves no object tagged "zal".
        Assert.Empty(GameObject.FindGameObjectsWithTag("zal"));

        // An undo while a moved selection is held takes back the newest stroke; the other one is
        // put down moved, and the next undo takes the move back.
        Select(s, 380, 430, 420, 470);
        // The box around the corner (400, 450) takes the two newest strokes, which are moved 50
        // pixels down before the undo.
        s.Run("down 410 440", "drag 410 490", "up 410 490", "click UndoButton", "down 1000 600", "up 1000 600");
        // After the undo, three strokes remain.
        Assert.Equal(3, Lines().Length);
        // The remaining new stroke was put down moved: (600, 450) plus 50 pixels in y gives (600,
        // 500).
        Near(W(600, 500), Lines()[^1].GetPosition(0));
        s.Run("click UndoButton");
        // The next undo takes back the move.
        Near(W(600, 450), Lines()[^1].GetPosition(0));

        var paint = Camera.main.GetComponent<Paint>();
        // The switch back to the pixel layer shows that undo covers the pixel layer as well.
        s.Run("click VecPixSwitch", "click PencilButton", "down 900 500", "up 900 500");
        var dab = paint.tex.GetPixels().Count(c => c != Color.white);
        Assert.True(dab > 0);
        s.Run("click UndoButton");
        // Undo returns every texel to white.
        Assert.Equal(0, paint.tex.GetPixels().Count(c => c != Color.white));
    }

    [Fact]
    public void Rules()
    {
        using var s = Vector();
        // A pick follows chains of ends that match exactly, not ends merely near.
        Stroke(s, 300, 300, 400, 300);
        Stroke(s, 400, 300, 400, 400);
        Stroke(s, 401, 400, 500, 400);
        s.Run("click PickStrokeButton", "down 350 300", "up 350 300");
        // Only the two exactly chained strokes are picked.
        Assert.Equal(2, Selected(s).Count);

        // The magnet snaps within 0.2 world units (14 pixels) and not beyond.
        s.Run("down 1000 600", "up 1000 600", "click EditEndsButton", "down 450 400", "up 450 400", "down 401 400", "drag 416 416", "up 416 416");
        // An offset of (16, 16) pixels, about 23 pixels, from (400, 400) is too far to snap.
        Assert.Equal(W(416, 416), Lines()[2].GetPosition(0));
        s.Run("down 416 416", "drag 410 410", "up 410 410");
        // An offset of (10, 10) pixels, about 14 pixels, snaps onto (400, 400).
        Assert.Equal(W(400, 400), Lines()[2].GetPosition(0));

        // One undo entry per stroke, per end drag and per erased stroke.
        int entries = s.Normal.undcnt.Count;
        Stroke(s, 700, 300, 800, 300);
        // One stroke adds one entry to undcnt.
        Assert.Equal(entries + 1, s.Normal.undcnt.Count);
        // The first undo removes the new stroke, and the second reverts the snap, putting the end
        // back at (416, 416).
        s.Run("click UndoButton", "click UndoButton");
        Assert.Equal(W(416, 416), Lines()[2].GetPosition(0));
        // Two undos leave one entry fewer than before the extra stroke was drawn.
        Assert.Equal(entries - 1, s.Normal.undcnt.Count);
    }
}
