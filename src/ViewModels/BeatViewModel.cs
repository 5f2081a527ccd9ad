/*
 * Fetches the beat list as JSON over HTTP and queues single beat downloads with the Android
 * download manager. downloadBeat names the saved file after the link's last path segment and
 * reports errors as toasts instead of throwing. getBeats blocks on the request and returns the
 * parsed list without its final entry.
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

    public class BeatViewModel : AppCompatActivity
    {
        DownloadManager downloadManager;
        public void downloadBeat(string link, Context con)
        {
            try
            {
                // The file name is everything after the last '/': for x/y/beat.mp3, k is 3 and the
                // title is beat.mp3; with no '/', k is -1 and the whole link is used.
                int k = link.LastIndexOf('/');
                string title = link.Substring(k + 1, link.Length - k - 1);
                downloadManager = (DownloadManager)con.GetSystemService(Context.DownloadService);
                DownloadManager.Request request = new DownloadManager.Request(Uri.Parse(link));
                request.SetDestinationInExternalPublicDir(Android.OS.Environment.DirectoryDownloads, title);
                // The download shows a system notification while it runs and after it completes.
                request.SetNotificationVisibility(DownloadVisibility.VisibleNotifyCompleted);
                downloadManager.Enqueue(request);

                Toast.MakeText(con, "Downloading...", ToastLength.Short).Show();

            }
            catch (Exception ex)
            {
                Toast.MakeText(con, ex.Message, ToastLength.Short).Show();
            }
        }

        List<BeatItem> myBeats;

        public List<BeatItem> getBeats()
        {
            WebRequest request = WebRequest.Create("https://media-service.example/getBeats2.php");
            request.ContentType = "application/json";
            request.Method = "GET";
            using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
            {
                // A non-OK status is only logged; the body is still read and parsed.
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    Console.Out.WriteLine("Error fetching data. Server returned status code: {0}", response.StatusCode);
                }
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    var content = reader.ReadToEnd();
                    myBeats = JsonConvert.DeserializeObject<List<BeatItem>>(content);
                    // Last throws on an empty list, so an empty JSON array makes this method
                    // throw.
                    BeatItem listItem = myBeats.Last();
                    myBeats.Remove(listItem);
                }
            }

            return myBeats;
        }
    }
}
