// Stands in for Unity's WWW and WWWForm: a file: URL is read at once (text, and a blank texture named
// after the file); a relative one (file:Web/a.png) is read from the Resources folder, without its query.
// A form posted to a stand-in server of this machine is answered by it. Any other URL fails at once with
// error set. Either way it is done when yielded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace UnityEngine
{
    public sealed class WWW : IDisposable
    {
        public WWW(string url)
        {
            if (url.StartsWith("file:") && !url.StartsWith("file:/"))
                path = Path.Combine(Resources.Root, url.Substring(5).Split('?')[0]);
            else if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri) && uri.IsFile)
                path = uri.LocalPath;
            if (path != null)
            {
                if (File.Exists(path))
                    text = Encoding.UTF8.GetString(File.ReadAllBytes(path));
                else
                    error = "Couldn't open file " + path;
            }
            else
                error = "Couldn't resolve host (this stand-in serves file: URLs only): " + url;
        }

        // A form posted to a URL that a stand-in server on this machine serves is answered by it.
        public WWW(string url, WWWForm form)
        {
            Func<Dictionary<string, string>, string> server;
            if (servers.TryGetValue(url, out server))
                text = server(form.fields);
            else
                error = "Couldn't connect to " + url;
        }

        private static readonly Dictionary<string, Func<Dictionary<string, string>, string>> servers = new Dictionary<string, Func<Dictionary<string, string>, string>>();

        // Lets a stand-in server on this machine answer the forms posted to url.
        public static void Serve(string url, Func<Dictionary<string, string>, string> server)
        {
            servers[url] = server;
        }

        private readonly string path;

        public string error { get; private set; }
        public string text { get; private set; } = "";
        public Texture2D texture { get { return new Texture2D(2, 2, TextureFormat.RGB24, false) { name = error == null ? Path.GetFileName(path) : "" }; } }
        internal bool isDone { get { return true; } }

        public void Dispose()
        {
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }
    }

    public sealed class WWWForm
    {
        internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();

        public void AddField(string fieldName, string value)
        {
            fields[fieldName] = value;
        }
    }
}
