// The start: plays the phone. Runs the media-service replacement (unless MEDIA_SERVICE_URL is set),
// launches the app, then takes one input a line (tab <title>, download <row>, back, quit) and prints
// the screen after each.
using System;
using System.IO;
using Android;

MediaService.Connect(Path.Combine(AppContext.BaseDirectory, "data"));
Phone.Launch(typeof(TelnoDor.MainActivity).Assembly);
Console.Write(Phone.Screen());
string line;
while (!Phone.Finished && (line = Console.ReadLine()) != null && line != "quit")
{
    string[] words = line.Trim().Split(' ', 2);
    try
    {
        switch (words[0])
        {
            case "tab":
                Phone.Tab(words[1]);
                break;
            case "download":
                Phone.Download(int.Parse(words[1]));
                break;
            case "back":
                Phone.Back();
                break;
            default:
                Console.WriteLine("Type: tab <title>, download <row>, back or quit");
                continue;
        }
    }
    catch (Exception e)
    {
        Console.WriteLine(e.Message);
        continue;
    }
    Console.Write(Phone.Screen());
}
