// Stand-in for the phone's download service (Android.App.DownloadManager): it really fetches each link
// and writes it under external storage, then prints the notification.
using System;
using System.IO;
using System.Net.Http;

namespace Android.App
{
    public enum DownloadVisibility
    {
        Visible,
        VisibleNotifyCompleted
    }

    public class DownloadManager : Java.Lang.Object
    {
        private static readonly HttpClient http = new HttpClient();
        private static long lastId;

        internal DownloadManager()
        {
        }

        /// <summary>
        /// Blocks until the file is fetched and written, and reports failure only as a printed
        /// line, while Android's DownloadManager queues the request, returns its id at once and
        /// downloads in the background.
        /// </summary>
        public long Enqueue(Request request)
        {
            string path = Path.Combine(Android.OS.Environment.ExternalStorageDirectory, request.DirType, request.SubPath);
            try
            {
                byte[] bytes = http.GetByteArrayAsync(request.Uri.ToString()).Result;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, bytes);
                if (request.Visibility == DownloadVisibility.VisibleNotifyCompleted)
                {
                    Console.WriteLine("Notification: " + request.SubPath + " downloaded");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Notification: " + request.SubPath + " download unsuccessful (" + e.GetBaseException().Message + ")");
            }
            return ++lastId;
        }

        public class Request : Java.Lang.Object
        {
            internal readonly Android.Net.Uri Uri;
            internal string DirType = "", SubPath;
            internal DownloadVisibility Visibility;

            public Request(Android.Net.Uri uri)
            {
                if (uri.Scheme != "http" && uri.Scheme != "https")
                {
                    throw new ArgumentException("Can only download HTTP/HTTPS URIs: " + uri);
                }
                Uri = uri;
            }

            public Request SetDestinationInExternalPublicDir(string dirType, string subPath)
            {
                DirType = dirType;
                SubPath = subPath;
                return this;
            }

            public Request SetNotificationVisibility(DownloadVisibility visibility)
            {
                Visibility = visibility;
                return this;
            }
        }
    }
}
