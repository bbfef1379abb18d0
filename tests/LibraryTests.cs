/*
 * Exercises the cartoon list scene through Session: creation with its name checks, the files a new
 * cartoon gets, the list order, and opening or deleting by row. Rows reads each entry's first Text
 * in child order, and the row asserts show that a #n suffix picks the nth button, counting from 1.
 */
using UnityEngine.UI;
using Xunit;

/// <summary>My cartoons (scene load): create, list, open, delete.</summary>
public class LibraryTests
{
    /// <summary>
    /// Kinds of frame-1 file a new cartoon must have; -capt starts with a dash, giving names like
    /// Dog--capt-1.
    /// </summary>
    static readonly string[] FrameFiles = "gad zad -capt csad cead ugol tolst tolsti obj grp zal zalcol zallev zalname zalpos zalrot zalblend so sc".Split(' ');

    static string[] Rows(Session s)
    {
        var list = s.Find("ListContent").transform;
        return Enumerable.Range(0, list.childCount).Select(i => list.GetChild(i).GetComponentInChildren<Text>().text).ToArray();
    }

    [Fact]
    public void CreateCartoon()
    {
        using var s = new Session();
        s.Run("click AgreeButton", "click GalleryButton", "click NewButton", "set NameInput ab", "click CreateButton");
        Assert.True(s.Shown("NameShortLabel"));
        Assert.Equal("", s.Pref("cartoons2"));
        Assert.False(File.Exists(s.File("ab-gad-1")));
        // A name with a slash is refused with the same label, and the scene stays on load.
        s.Run("set NameInput a/b", "click CreateButton");
        Assert.True(s.Shown("NameShortLabel"));
        Assert.Equal(("", "load"), (s.Pref("cartoons2"), s.App.Scene));
        s.Run("click DiceButton");
        Assert.Matches(@"^Cartoon-\d+$", s.Find("NameInput").GetComponent<InputField>().text);

        Assert.Contains("scene SampleScene", s.Run("set NameInput Dog", "click CreateButton"));
        Assert.Equal("Dog", s.Pref("cartoons2"));
        Assert.Equal("Dog", s.Pref("WorldName"));
        Assert.All(FrameFiles, f => Assert.True(File.Exists(s.File("Dog-" + f + "-1")), f));

        s.Create("Dog");
        Assert.Equal("load", s.App.Scene);
        Assert.True(s.Shown("NameTakenLabel"));
        Assert.Equal("Dog", s.Pref("cartoons2"));
    }

    [Fact]
    public void ListMyCartoons()
    {
        using var s = Session.Editor("Cat");
        s.Create("Dog");
        s.Create("Emu");
        s.Run("click GalleryButton", "wait 1");
        Assert.Equal(new[] { "Emu", "Dog", "Cat" }, Rows(s));
        var list = s.Find("ListContent").transform;
        Assert.All(Enumerable.Range(0, list.childCount), i => Assert.NotNull(list.GetChild(i).GetComponentInChildren<RawImage>().texture));
    }

    [Fact]
    public void OpenCartoon()
    {
        using var s = Session.Editor("Cat");
        s.Create("Dog");
        // The list is newest first, so #2 here is Cat, the cartoon that opens.
        Assert.Contains("scene SampleScene", s.Run("click GalleryButton", "wait 1", "click OpenButton#2"));
        Assert.Equal("Cat", s.Pref("WorldName"));
    }

    [Fact]
    public void DeleteCartoon()
    {
        using var s = Session.Editor("Cat");
        s.Create("Dog");
        s.Run("click GalleryButton", "wait 1", "click DeleteButton#1");
        Assert.True(s.Shown("DeleteDialog"));
        Assert.Contains("scene load", s.Run("click DeleteYes", "wait 1"));
        // Deleting the first row, Dog, leaves Cat in cartoons2, followed by a comma.
        Assert.Equal("Cat,", s.Pref("cartoons2"));
        Assert.Equal(new[] { "Cat" }, Rows(s));
    }
}
