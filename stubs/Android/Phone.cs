// The device runtime: plays the phone for the app. It launches the main activity, passes taps and Back
// to it, and prints its screen as text.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Content.Res;
using Android.Gms.Ads;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;

namespace Android
{
    public static class Phone
    {
        private static Activity activity;
        private static string label;

        public static bool Finished => activity.Finished;

        public static void Launch(Assembly app)
        {
            Type main = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Resources.Ids = app.GetTypes().First(t => t.Name == "Resource");
            label = main.GetCustomAttribute<ActivityAttribute>().Label;
            activity = (Activity)Activator.CreateInstance(main);
            // Only OnCreate and OnResume run at launch; Android also calls OnStart between them.
            activity.OnCreate(null);
            activity.OnResume();
        }

        public static void Tab(string title)
        {
            BottomNavigationView bar = activity.Content.Tree().OfType<BottomNavigationView>().First();
            MenuItem item = bar.Items.FirstOrDefault(i => i.Title == title) ?? throw new ArgumentException("No tab " + title);
            if (bar.Listener.OnNavigationItemSelected(item))
            {
                bar.Selected = item;
            }
        }

        // Taps the Download button of list row number row, counted from 1.
        public static void Download(int row)
        {
            ListView list = activity.Content.Tree().OfType<ListView>().First();
            if (row < 1 || row > (list.Adapter?.Count ?? 0))
            {
                throw new ArgumentException("No row " + row);
            }
            Button button = list.Adapter.GetView(row - 1, null, list).Tree().OfType<Button>().First();
            button.ClickListener.OnClick(button);
        }

        public static void Back()
        {
            activity.OnBackPressed();
            if (activity.Finished)
            {
                // Only OnPause and OnDestroy follow a finishing Back; Android also calls OnStop
                // between them.
                activity.OnPause();
                activity.OnDestroy();
            }
        }

        public static string Screen()
        {
            StringBuilder screen = new StringBuilder("== " + Resources.Text(label) + (Finished ? " (finished)" : "") + " ==\n");
            // Visibility is checked per view, so an invisible view group still prints its visible
            // children, unlike Android, where hiding a parent hides everything inside it.
            foreach (View view in activity.Content.Tree().Where(v => v.Visibility == ViewStates.Visible))
            {
                switch (view)
                {
                    case AdView ad:
                        screen.AppendLine("[Banner ad " + ad.AdUnitId + ": " + ad.State + "]");
                        break;
                    case ProgressBar _:
                        screen.AppendLine("(loading)");
                        break;
                    case ListView list:
                        for (int i = 0; i < (list.Adapter?.Count ?? 0); i++)
                        {
                            screen.AppendLine(i + 1 + ". " + string.Join(" | ", list.Adapter.GetView(i, null, list).Tree().OfType<TextView>().Select(t => t.Text)));
                        }
                        break;
                    case BottomNavigationView bar:
                        screen.AppendLine(string.Join("  ", bar.Items.Select(i => i == (bar.Selected ?? bar.Items[0]) ? "[" + i.Title + "]" : i.Title)));
                        break;
                    case TextView text:
                        screen.AppendLine(text.Text);
                        break;
                }
            }
            return screen.ToString();
        }
    }
}
