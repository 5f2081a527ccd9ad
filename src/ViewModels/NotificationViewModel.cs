/*
 * Fetches the notification list from the server with a blocking GET and deserializes the JSON body
 * into NotificationItem records, returning the whole list unchanged.
 */
using TelnoDor.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace TelnoDor.ViewModels
{
    public class NotificationViewModel
    {
        List<NotificationItem> myNotifications;

        public List<NotificationItem> getNotifications()
        {
            WebRequest request = WebRequest.Create("https://media-service.example/getNotifications.php");
            request.ContentType = "application/json";
            request.Method = "GET";
            using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
            {
                // Status codes other than OK are only written to the console; parsing of the body
                // goes ahead regardless.
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    Console.Out.WriteLine("Error fetching data. Server returned status code: {0}", response.StatusCode);
                }
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    var content = reader.ReadToEnd();
                    // The result is also stored in a field, which each call overwrites.
                    myNotifications = JsonConvert.DeserializeObject<List<NotificationItem>>(content);
                }
            }

            return myNotifications;
        }
    }
}
