// The app's jobs, through the device runtime and the media-service replacement as the start joins them.
using System;
using System.IO;
using System.Linq;
using System.Text;
using Android;
using TelnoDor;
using Xunit;

/// <summary>
/// xUnit makes a new instance per test, so each test gets its own data folder and output writer,
/// while Phone, MediaService, the environment and Console.Out are process-wide.
/// </summary>
public class JobTests : IDisposable
{
    private const string Interstitial = "Interstitial ad ca-app-pub-3940256099942544/1033173712 shown";
    private readonly string data = Directory.CreateTempSubdirectory().FullName;
    private readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        Write("beats/first.mp3", "beat one");
        Write("beats/second.mp3", "beat two");
        Write("files/kit.zip", "file one");
        Write("files/notes.txt", "file two");
        Write("notifications.json", "[{\"title\":\"Hello\",\"message\":\"First\"},{\"title\":\"Bye\",\"message\":\"Last\"}]");
        // Downloads land under data/sdcard, because the download code reads EXTERNAL_STORAGE on
        // each access.
        Environment.SetEnvironmentVariable("EXTERNAL_STORAGE", Path.Combine(data, "sdcard"));
        Console.SetOut(output);
    }

    public void Dispose()
    {
        // MediaService.Connect prefers MEDIA_SERVICE_URL, so leaving the dead address set would
        // route later tests to it.
        Environment.SetEnvironmentVariable("MEDIA_SERVICE_URL", null);
        Directory.Delete(data, true);
    }

    /// <summary>
    /// The media-service replacement reads the folder on each request, so files written after
    /// launch appear on the next reload.
    /// </summary>
    private void Write(string path, string text)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(data, path)));
        File.WriteAllText(Path.Combine(data, path), text);
    }

    private string Launch()
    {
        MediaService.Connect(data);
        Phone.Launch(typeof(MainActivity).Assembly);
        return Phone.Screen();
    }

    /// <summary>
    /// Every path gets the same body, and the app is routed there, away from the data folder.
    /// </summary>
    private static void Serve(string beats) => MediaService.Route(MediaService.Listen((url, path) => Encoding.UTF8.GetBytes(beats)));

    private int Count(string line) => output.ToString().Split('\n').Count(l => l.StartsWith(line));

    [Fact]
    public void BeatsListHoldsEachBeatAndTheBeatsTabReloadsIt()
    {
        // The service sends a closing row after the files, and the app drops it, so two rows show;
        // with no tab chosen yet, Beats prints as selected.
        Assert.Contains("1. first | Download\n2. second | Download\n[Beats]", Launch());
        Write("beats/third.mp3", "beat three");
        Phone.Tab("Beats");
        Assert.Equal(1, Count(Interstitial));
        // Tapping the tab that is already selected still refetches, so the third file now shows as
        // row 3.
        Assert.Contains("2. second | Download\n3. third | Download\n[Beats]", Phone.Screen());
    }

    [Fact]
    public void FilesTabShowsTheInterstitialAndEachFile()
    {
        Launch();
        Phone.Tab("Files");
        Assert.Equal(1, Count(Interstitial));
        Assert.Contains("1. kit | Download\n2. notes | Download\nBeats  [Files]", Phone.Screen());
    }

    [Fact]
    public void NotificationsTabListsEveryAnnouncementAndNoneForAnEmptyList()
    {
        Launch();
        Phone.Tab("Notifications");
        Assert.Contains("1. Hello | First\n2. Bye | Last\nBeats  Files  [Notifications]", Phone.Screen());
        Write("notifications.json", "[]");
        Phone.Tab("Notifications");
        // With an empty list, the banner line is followed directly by the tab bar: there are no
        // rows, no loading line and no toast.
        Assert.Contains("loaded]\nBeats  Files  [Notifications]", Phone.Screen());
        Assert.Equal(0, Count("Toast:"));
    }

    [Theory]
    [InlineData("Beats", "second.mp3", "beat two")]
    [InlineData("Files", "notes.txt", "file two")]
    public void DownloadWritesTheServedBytesUnderDownload(string tab, string name, string bytes)
    {
        Launch();
        Phone.Tab(tab);
        Phone.Download(2);
        // Row 2 is the second name in ordinal order, and the file is saved under its linked name
        // in the Download folder.
        Assert.Equal(bytes, File.ReadAllText(Path.Combine(data, "sdcard", "Download", name)));
        Assert.Equal(1, Count("Toast: Downloading..."));
        // One interstitial comes from the tab and one from the download tap.
        Assert.Equal(2, Count(Interstitial));
    }

    [Theory]
    [InlineData("Beats")]
    [InlineData("Files")]
    public void DownloadOfALinkThatIsNotHttpToastsTheError(string tab)
    {
        // One item with an ftp link, then {} as the closing row that the app drops.
        Serve("[{\"name\":\"x\",\"link\":\"ftp://host/x.mp3\"},{}]");
        // Launch() would reconnect to the data folder, so the phone starts directly on the route
        // that Serve set.
        Phone.Launch(typeof(MainActivity).Assembly);
        Phone.Tab(tab);
        Phone.Download(1);
        Assert.Equal(1, Count("Toast: Can only download HTTP/HTTPS URIs: ftp://host/x.mp3"));
        Assert.Equal(0, Count("Toast: Downloading..."));
    }

    [Fact]
    public void BannerFollowsTheActivityAndEachClosedInterstitialLoadsTheNext()
    {
        Assert.Contains("[Banner ad ca-app-pub-3940256099942544/6300978111: loaded]", Launch());
        Phone.Tab("Files");
        Phone.Tab("Beats");
        // InterstitialAd.Show here clears IsLoaded, so a second interstitial shows only if one was
        // loaded again after the first closed.
        Assert.Equal(2, Count(Interstitial));
        Phone.Back();
        Assert.Contains("[Banner ad ca-app-pub-3940256099942544/6300978111: destroyed]", Phone.Screen());
    }

    [Fact]
    public void BackShowsTheInterstitialThenFinishes()
    {
        Launch();
        Phone.Back();
        Assert.Equal(1, Count(Interstitial));
        Assert.True(Phone.Finished);
    }

    [Fact]
    public void ListsThatCannotBeFetchedToastWhy()
    {
        // A loopback address where nothing is expected to answer, so each list fetch fails.
        Environment.SetEnvironmentVariable("MEDIA_SERVICE_URL", "http://127.0.0.1:9/");
        Launch();
        Phone.Tab("Notifications");
        Assert.Equal(2, Count("Toast: NO INERNET CONNECTION!"));
        Assert.DoesNotContain("(loading)", Phone.Screen());
        Serve("[]");
        Phone.Tab("Beats");
        // An empty array leaves no closing row to drop, and the resulting LINQ error message is
        // what gets toasted.
        Assert.Equal(1, Count("Toast: Sequence contains no elements"));
    }
}
