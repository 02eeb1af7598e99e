// Stands in for Unity's WWW and WWWForm: a file: URL is read at once (text, and a blank texture), a
// form posted to a stand-in server of this machine is answered by it; any other URL fails at once with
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
            if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri) && uri.IsFile)
            {
                if (File.Exists(uri.LocalPath))
                    text = Encoding.UTF8.GetString(File.ReadAllBytes(uri.LocalPath));
                else
                    error = "Couldn't open file " + uri.LocalPath;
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

        public string error { get; private set; }
        public string text { get; private set; } = "";
        public Texture2D texture { get { return new Texture2D(2, 2, TextureFormat.RGB24, false); } }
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
