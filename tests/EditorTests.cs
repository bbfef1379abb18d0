/*
 * Drives the editor through Session: Run takes text commands such as click, set, key, wheel, down,
 * up and wait and returns a log string that is searched for scene loads and OpenURL lines, while
 * Pref, Text, Shown, Find and File read back the preferences, labels, visibility, objects and
 * files those commands left. Each session is disposed by its using block.
 */
using UnityEngine;
using Xunit;

/// <summary>The editor's chrome: language, view and panels, navigation, links and rewarded offers.</summary>
public class EditorTests
{
    [Fact]
    public void Language()
    {
        using var s = Session.Editor();
        Assert.Contains("scene SampleScene", s.Run("click SettingsButton", "set LanguageDropdown Русский"));
        Assert.Equal("Русский", s.Pref("language"));
        Assert.Equal("Сохранить", s.Text("SaveLabel"));
        s.Run("click RewardButton1", "click AdsYesButton");
        Assert.StartsWith("При обработке запроса произошла ошибка.", s.Text("AdsText"));
        // While Russian is chosen the gallery link carries a language segment in its path; once
        // English is chosen again the same link has none.
        Assert.Contains("OpenURL https://cartoon-gallery.example/ru/gallery/", s.Run("click GalleryButton", "click GalleryLink"));
        Assert.Equal("Мои мультфильмы", s.Text("Title"));
        s.Run("click BackButton", "click SettingsButton", "set LanguageDropdown English", "click GalleryButton");
        Assert.Contains("OpenURL https://cartoon-gallery.example/gallery/", s.Run("click GalleryLink"));
    }

    [Fact]
    public void ViewAndPanels()
    {
        using var s = Session.Editor();
        var camera = Camera.main;
        // Each pair is a command and the orthographic size expected right after it, so the sizes
        // chain: 10 after wheel 100, ZoomIn takes 1 off to 9, Q another 0.5 to 8.5, A and ZoomOut
        // add 0.5 and 1 back to 10, and wheel -100 ends at 2.
        foreach (var (command, size) in new[] { ("wheel 100", 10f), ("click ZoomIn", 9f), ("key Q", 8.5f), ("key A", 9f), ("click ZoomOut", 10f), ("wheel -100", 2f) })
        {
            s.Run(command);
            Assert.Equal(size, camera.orthographicSize);
        }
        s.Run("set ZoomSlider 8");
        Assert.Equal(8f, camera.orthographicSize);

        s.Run("click HideUIButton");
        Assert.False(s.Shown("Panels"));
        s.Run("click HideUIButton", "click MenuButton", "click HelpButton");
        Assert.True(s.Shown("HelpPanel"));
        // With the help panel open, a further HideUIButton click leaves Panels shown.
        s.Run("click HideUIButton");
        Assert.True(s.Shown("Panels"));
        s.Run("click HelpCloseButton", "click MenuButton");
        Assert.False(s.Shown("MenuSheet"));

        // Each panel starts hidden; its open button both shows and hides it, while its close
        // button followed by the open button shows it again.
        foreach (var (open, panel, close) in new[] { ("SettingsButton", "SettingsPanel", "CloseSettingsButton"),
            ("ColourPanelButton", "ColourPanel", "CloseColourButton"), ("BrushPanelButton", "BrushPanel", "CloseBrushButton") })
        {
            Assert.False(s.Shown(panel));
            s.Run("click " + open);
            Assert.True(s.Shown(panel));
            s.Run("click " + close, "click " + open);
            Assert.True(s.Shown(panel));
            s.Run("click " + open);
            Assert.False(s.Shown(panel));
        }

        var strip = s.Find("FramesStrip").transform;
        Assert.Equal(s.Find("StripHidden").transform.localPosition, strip.localPosition);
        s.Run("click StripToggle");
        Assert.Equal(s.Find("StripShown").transform.localPosition, strip.localPosition);
        s.Run("click StripToggle");
        Assert.Equal(s.Find("StripHidden").transform.localPosition, strip.localPosition);
    }

    [Fact]
    public void Navigation()
    {
        using var s = Session.Editor();
        Assert.Contains("scene load", s.Run("click GalleryButton"));
        Assert.Contains("scene SampleScene", s.Run("click BackButton"));
        Assert.Contains("scene sheet", s.Run("click ExportButton"));
        Assert.Contains("scene SampleScene", s.Run("click BackButton"));

        // A dab on the pixel layer is an undo entry, so sharing saves the frame first.
        s.Run("down 640 360", "up 640 360");
        // Sharing does not change scene at once; after waiting, the senda scene loads and the
        // capture file Test--capt-1 exists with content.
        Assert.DoesNotContain("scene", s.Run("click ShareButton"));
        Assert.Contains("scene senda", s.Run("wait 20"));
        Assert.True(new FileInfo(s.File("Test--capt-1")).Length > 0);
        Assert.Contains("scene SampleScene", s.Run("click BackButton"));

        s.Run("click ClipartTab");
        Assert.DoesNotContain("scene", s.Run("click ShareButton", "wait 20"));
        Assert.True(s.Shown("ShareAlert"));
    }

    [Fact]
    public void LinksAndRewardedOffers()
    {
        // Port 0 lets the system choose a free port, so the session is given the address
        // WebStandIn reports in Urls.
        var served = Path.Combine(Path.GetTempPath(), "cartoon-web-" + Guid.NewGuid().ToString("N"));
        using (var web = WebStandIn.Start("http://127.0.0.1:0", served))
        using (var s = Session.Editor(web: web.Urls.First()))
        {
            s.Run("click ExportButton", "click SheetButton", "wait 2");
            Assert.Matches(@"OpenURL https://sprites\.example/animation/temp/printSpriteSheet\.cgi\?sheetname=sheet-\d+\n", s.Run("click SheetLink"));
            Assert.False(s.Shown("SheetLink"));
        }
        Directory.Delete(served, true);

        using (var r = new Session(SystemLanguage.Russian))
        {
            r.Run("click AgreeButton", "click RewardButton1");
            Assert.StartsWith("Вы получите доступ", r.Text("AdsText"));
        }

        using var e = Session.Editor();
        e.Run("click RewardButton1");
        Assert.True(e.Shown("AdsPanel"));
        // Accepting swaps the yes button for a close button, yet rprefs1 still holds six zeros
        // until AdSuccess is called below.
        e.Run("click AdsYesButton");
        Assert.True(e.Shown("AdsCloseButton"));
        Assert.False(e.Shown("AdsYesButton"));
        Assert.Equal("0,0,0,0,0,0", e.Pref("rprefs1"));

        // Only the ad service, which is not rebuilt, grants a reward.
        e.Find("AdsPanel").GetComponent<checkRespond>().AdSuccess();
        e.Run("click GalleryButton", "click BackButton");
        Assert.False(e.Shown("RewardButton1"));
        Assert.True(e.Shown("RewardButton2"));
    }
}
