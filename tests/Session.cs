using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: one app at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the app in a fresh data folder, driven by typed commands as a user would type them.
/// </summary>
public sealed class Session : IDisposable
{
    readonly string folder = Path.Combine(Path.GetTempPath(), "cartoon-test-" + Guid.NewGuid().ToString("N"));
    readonly string web;
    readonly SystemLanguage language;

    public Session(SystemLanguage language = SystemLanguage.English, string web = null)
    {
        this.language = language;
        this.web = web;
        Restart();
    }

    public App App { get; private set; }

    /// <summary>Launches the app (again) in the same data folder; the launch's output is kept for the next Run.</summary>
    public void Restart()
    {
        Engine.DataFolder = folder;
        Engine.WebRoot = web;
        Engine.Language = language;
        App = new App();
    }

    /// <summary>Runs the commands; gives everything printed since the last call.</summary>
    public string Run(params string[] commands) => App.TakeOutput() + string.Concat(commands.Select(App.Run));

    /// <summary>A new session in the editor with a new cartoon, reached as a user does it.</summary>
    public static Session Editor(string cartoon = "Test", string web = null)
    {
        var s = new Session(web: web);
        s.Run("click AgreeButton");
        s.Create(cartoon);
        return s;
    }

    /// <summary>From the editor: the gallery button, a new cartoon named name, create.</summary>
    public string Create(string name) => Run("click GalleryButton", "click NewButton", "set NameInput " + name, "click CreateButton");

    public string Pref(string key) => PlayerPrefs.GetString(key);
    public string File(string name) => Path.Combine(folder, name);
    public GameObject Find(string name) => App.Find(name);
    public bool Shown(string name) => Engine.Objects.Any(o => o.name == name && o.activeInHierarchy);
    public string Text(string name) => Find(name).GetComponent<Text>().text;
    public normal Normal => Camera.main.GetComponent<normal>();

    public void Dispose() => Directory.Delete(folder, true);
}
