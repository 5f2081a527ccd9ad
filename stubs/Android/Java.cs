// Stand-in for Java.Lang.Object, the base of the Java-side types, and for the small Android.OS and
// Android.Net types that the app calls.
using System.IO;

namespace Java.Lang
{
    public class Object
    {
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
    }

    public static class Environment
    {
        public const string DirectoryDownloads = "Download";

        // Like the phone, external storage is the folder in the setting EXTERNAL_STORAGE.
        internal static string ExternalStorageDirectory => System.Environment.GetEnvironmentVariable("EXTERNAL_STORAGE") ?? Path.Combine(".", "sdcard");
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private string text;

        public static Uri Parse(string uriString) => new Uri { text = uriString };

        internal string Scheme => text.IndexOf(':') > 0 ? text.Substring(0, text.IndexOf(':')) : null;

        public override string ToString() => text;
    }
}
