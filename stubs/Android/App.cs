// Stand-in for Android.App and Android.Support.V7.App: the activity, its attribute and lifecycle, and
// the application context.
using System;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Activity : Context
    {
        internal View Content;
        internal bool Finished;

        public LayoutInflater LayoutInflater { get; } = new LayoutInflater();

        /// <summary>
        /// The lifecycle bases are empty, so an override that skips base.OnCreate runs here, unlike
        /// Android, which throws SuperNotCalledException.
        /// </summary>
        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected internal virtual void OnResume()
        {
        }

        protected internal virtual void OnPause()
        {
        }

        protected internal virtual void OnDestroy()
        {
        }

        public virtual void OnBackPressed() => Finished = true;

        public void SetContentView(int layoutResID) => Content = LayoutInflater.Inflate(layoutResID, null, false);

        public View FindViewById(int id) => Content.FindViewById<View>(id);

        public T FindViewById<T>(int id) where T : View => Content.FindViewById<T>(id);
    }

    public class Application
    {
        public static Context Context { get; } = new Context();
    }
}

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Android.App.Activity
    {
    }
}
