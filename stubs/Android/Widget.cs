// Stand-in for Android.Widget and Android.Support.Design.Widget: the widgets the app's layouts hold,
// the list adapter and toasts (printed as lines).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public abstract class BaseAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);
    }

    public class LinearLayout : ViewGroup
    {
    }

    public class ListView : ViewGroup
    {
        public BaseAdapter Adapter { get; set; }

        public void SetAdapter(BaseAdapter adapter) => Adapter = adapter;
    }

    public class TextView : View
    {
        public string Text { get; set; }
    }

    public class Button : TextView
    {
    }

    public class ProgressBar : View
    {
    }

    public enum ToastLength
    {
        Short,
        Long
    }

    public class Toast : Java.Lang.Object
    {
        private string text;

        /// <summary>
        /// The context and duration are ignored; Show prints the text at once instead of displaying
        /// it for a short or long time.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { text = text };

        public void Show() => Console.WriteLine("Toast: " + text);
    }
}

namespace Android.Support.Design.Widget
{
    public class BottomNavigationView : View
    {
        internal List<MenuItem> Items = new List<MenuItem>();
        internal MenuItem Selected;
        internal IOnNavigationItemSelectedListener Listener;

        public void SetOnNavigationItemSelectedListener(IOnNavigationItemSelectedListener listener) => Listener = listener;

        public interface IOnNavigationItemSelectedListener
        {
            bool OnNavigationItemSelected(IMenuItem item);
        }
    }
}
