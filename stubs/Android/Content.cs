// Stand-in for Android.Content (Context) and Android.Content.Res, which reads the app's resource files
// (Resources/ beside the program) by the ids in the app's Resource class, as the phone does.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string DownloadService = "download";

        private static readonly DownloadManager downloadManager = new DownloadManager();

        /// <summary>
        /// Any name but the download service gives null here, while Android returns the matching
        /// system service for each name it defines.
        /// </summary>
        public Java.Lang.Object GetSystemService(string name) => name == DownloadService ? downloadManager : null;

        public string GetString(int resId) => Res.Resources.Text("@string/" + Res.Resources.Name("String", resId));
    }
}

namespace Android.Content.Res
{
    public static class Resources
    {
        internal static Type Ids;

        internal static string Name(string kind, int id) =>
            Ids.GetNestedType(kind)?.GetFields().FirstOrDefault(f => (int)f.GetRawConstantValue() == id)?.Name
            ?? throw new Exception($"Resource ID #0x{id:x} not found");

        internal static int Id(string reference) =>
            (int)(Ids.GetNestedType("Id")?.GetField(reference.Substring(reference.IndexOf('/') + 1))?.GetRawConstantValue()
            ?? throw new Exception("Resource not found: " + reference));

        internal static XElement Read(string folder, string name) =>
            XElement.Load(Path.Combine(AppContext.BaseDirectory, "Resources", folder, name + (folder == "layout" ? ".axml" : ".xml")));

        internal static string Text(string text) => !text.StartsWith("@string/") ? text :
            Read("values", "strings").Elements("string").FirstOrDefault(e => (string)e.Attribute("name") == text.Substring(8))?.Value
            ?? throw new Exception("Resource not found: " + text);
    }
}
