/*
 * Fetches the file list as JSON over HTTP and queues single file downloads with the Android
 * download manager. downloadFile saves into the public Downloads folder under the link's last path
 * segment and shows errors as toasts instead of throwing. getFiles blocks on the request and
 * returns the parsed list with its final entry removed.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Support.V7.App;
using Android.Widget;
using TelnoDor.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace TelnoDor.ViewModels
{
    using Android.Net;

    public class FileViewModel : AppCompatActivity
    {
        DownloadManager downloadManager;
        public void downloadFile(string link, Context con)
        {
            try
            {
                int k = link.LastIndexOf('/');
                // The saved name is the text after the last '/': for a/b/doc.pdf, k is 3 and the
                // title is doc.pdf; a link without '/' gives k = -1 and keeps the whole string.
                string title = link.Substring(k + 1, link.Length - k - 1);
                downloadManager = (DownloadManager)con.GetSystemService(Context.DownloadService);
                DownloadManager.Request request = new DownloadManager.Request(Uri.Parse(link));
                request.SetDestinationInExternalPublicDir(Android.OS.Environment.DirectoryDownloads, title);
                // The system notification stays visible during the download and after it finishes.
                request.SetNotificationVisibility(DownloadVisibility.VisibleNotifyCompleted);
                downloadManager.Enqueue(request);

                Toast.MakeText(con, "Downloading...", ToastLength.Short).Show();

            }
            catch (Exception ex)
            {
                Toast.MakeText(con, ex.Message, ToastLength.Short).Show();
            }
        }

        List<FileItem> myFiles;

        public List<FileItem> getFiles()
        {
            WebRequest request = WebRequest.Create("https://media-service.example/getFiles2.php");
            request.ContentType = "application/json";
            request.Method = "GET";
            using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
            {
                // Any status other than OK is only written to the console; reading and parsing
                // continue.
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    Console.Out.WriteLine("Error fetching data. Server returned status code: {0}", response.StatusCode);
                }
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    var content = reader.ReadToEnd();
                    myFiles = JsonConvert.DeserializeObject<List<FileItem>>(content);
                    // Last throws when the list is empty, so an empty JSON array makes this method
                    // throw.
                    FileItem listItem = myFiles.Last();
                    myFiles.Remove(listItem);
                }
            }

            return myFiles;
        }
    }
}
