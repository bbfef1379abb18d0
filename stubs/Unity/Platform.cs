// Stand-in for the Unity engine: application, player prefs (kept in a file in the data folder),
// screen, scene loading and the web requests (WWW, WWWForm, UnityWebRequest). A request for
// https://HOST/PATH is really sent to UNITY_WEB/HOST/PATH; with no UNITY_WEB it fails as a
// network error. Requests complete before the call returns, so a coroutine resumes a frame later.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath { get { Directory.CreateDirectory(Engine.DataFolder); return Engine.DataFolder; } }
        public static string dataPath => AppContext.BaseDirectory;
        public static SystemLanguage systemLanguage => Engine.Language;
        /// <summary>
        /// Only logs the address, unlike Unity, which opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) => Engine.Log("OpenURL " + url);
        public static void Quit() { Engine.Log("Quit"); Engine.QuitRequested = true; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != File)
                {
                    loadedFrom = File;
                    values = System.IO.File.Exists(File)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out var v) ? v : defaultValue;

        /// <summary>
        /// The whole file is rewritten on every call; Unity keeps changes in memory until
        /// PlayerPrefs.Save or quit.
        /// </summary>
        public static void SetString(string key, string value)
        {
            Values[key] = value;
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(values));
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280×720 here, unlike Unity, which reports the real window or display size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public static class SystemInfo
    {
        public static string operatingSystem => RuntimeInformation.OSDescription;
    }

    public sealed class AudioListener : Behaviour
    {
        /// <summary>
        /// Only stores the flag and pauses nothing, unlike Unity, where setting it pauses all
        /// audio.
        /// </summary>
        public static bool pause { get; set; }
    }

    public class WWWForm
    {
        readonly List<(string name, byte[] data, string file, string mime)> fields = new List<(string, byte[], string, string)>();
        readonly string boundary = "standin" + Guid.NewGuid().ToString("N");
        bool multipart;

        public void AddField(string fieldName, string value) => fields.Add((fieldName, Encoding.UTF8.GetBytes(value ?? ""), null, null));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public void AddBinaryData(string fieldName, byte[] contents) => AddBinaryData(fieldName, contents, "file.dat", "application/octet-stream");

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            multipart = true;
            fields.Add((fieldName, contents, fileName, mimeType));
        }

        public Dictionary<string, string> headers => new Dictionary<string, string>
        {
            ["Content-Type"] = multipart ? "multipart/form-data; boundary=\"" + boundary + "\"" : "application/x-www-form-urlencoded"
        };

        public byte[] data
        {
            get
            {
                if (!multipart)
                    return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.name) + "=" + Uri.EscapeDataString(Encoding.UTF8.GetString(f.data)))));
                var body = new MemoryStream();
                void Write(string s) { var b = Encoding.UTF8.GetBytes(s); body.Write(b, 0, b.Length); }
                foreach (var f in fields)
                {
                    Write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.name + "\"");
                    Write(f.file != null ? "; filename=\"" + f.file + "\"\r\nContent-Type: " + f.mime + "\r\n\r\n" : "\r\n\r\n");
                    body.Write(f.data, 0, f.data.Length);
                    Write("\r\n");
                }
                Write("--" + boundary + "--\r\n");
                return body.ToArray();
            }
        }
    }

    /// <summary>The HTTP exchange behind WWW and UnityWebRequest.</summary>
    internal static class Web
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

        /// <summary>Sends the request; gives the status (0 for a network error), the body and an error text.</summary>
        public static (long status, byte[] body, string error) Send(string url, byte[] postData, Dictionary<string, string> headers)
        {
            var uri = new Uri(url);
            if (string.IsNullOrEmpty(Engine.WebRoot)) return (0, new byte[0], "Cannot resolve destination host");
            var target = Engine.WebRoot.TrimEnd('/') + "/" + uri.Host + uri.PathAndQuery;
            try
            {
                var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, target);
                if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                    foreach (var h in headers ?? new Dictionary<string, string>())
                        if (!request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value)) request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
                using var response = client.Send(request);
                var body = response.Content.ReadAsByteArrayAsync().Result;
                int code = (int)response.StatusCode;
                return (code, body, code >= 400 ? code + " " + response.ReasonPhrase : null);
            }
            catch (Exception e) { return (0, new byte[0], e.Message); }
        }
    }

    public class WWW : CustomYieldInstruction
    {
        readonly byte[] body;

        public WWW(string url) : this(url, (byte[])null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            long status;
            (status, body, error) = Web.Send(url, postData, headers);
        }

        /// <summary>
        /// The request has already finished in the constructor, so waiting ends at once; Unity's
        /// WWW downloads in the background and stays pending until done.
        /// </summary>
        public override bool keepWaiting => false;
        public bool isDone => true;
        public string error { get; }
        public byte[] bytes => body;
        public string text => Encoding.UTF8.GetString(body);
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] data = new byte[0];
        public string text => Encoding.UTF8.GetString(data);
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        readonly string url;
        readonly WWWForm form;
        long status;

        UnityWebRequest(string url, WWWForm form) { this.url = url; this.form = form; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, null);
        public static UnityWebRequest Post(string uri, WWWForm formData) => new UnityWebRequest(uri, formData);

        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public string error { get; private set; }
        public bool isNetworkError => status == 0;
        public bool isHttpError => status >= 400;

        /// <summary>
        /// The whole exchange runs before this returns, unlike Unity, where the request proceeds in
        /// the background after the call.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            (status, downloadHandler.data, error) = Web.Send(url, form?.data, form?.headers);
            return new UnityWebRequestAsyncOperation();
        }

        /// <summary>
        /// Frees nothing, unlike Unity, which releases the native request here.
        /// </summary>
        public void Dispose() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The host builds the scene after the current frame.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestedScene = sceneName;
    }
}

// Namespaces that the scripts import but take nothing from.
namespace UnityEngine.Video { }
namespace UnityEngine.Rendering { }
namespace UnityEngine.Audio { }
namespace UnityEngine.Scripting { }
namespace TMPro { }
namespace Vectrosity { }
namespace EasyPeasyFirstPersonController { }
