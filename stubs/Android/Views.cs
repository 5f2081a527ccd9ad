// Stand-in for Android.Views: views and view groups, the layout inflater that builds them from the app's
// layout files, and menu items.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content.Res;
using Android.Gms.Ads;
using Android.Support.Design.Widget;
using Android.Widget;

namespace Android.Views
{
    /// <summary>
    /// Gone, which Android defines as 8, has no member here.
    /// </summary>
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4
    }

    public class View : Java.Lang.Object
    {
        internal int Id;
        internal IOnClickListener ClickListener;

        public ViewStates Visibility { get; set; }

        public void SetOnClickListener(IOnClickListener l) => ClickListener = l;

        public T FindViewById<T>(int id) where T : View => Tree().FirstOrDefault(v => v.Id == id) as T;

        internal virtual IEnumerable<View> Tree()
        {
            yield return this;
        }

        public interface IOnClickListener
        {
            void OnClick(View v);
        }
    }

    public class ViewGroup : View
    {
        internal readonly List<View> Children = new List<View>();

        internal override IEnumerable<View> Tree() => base.Tree().Concat(Children.SelectMany(c => c.Tree()));
    }

    public interface IMenuItem
    {
        int ItemId { get; }
    }

    internal class MenuItem : Java.Lang.Object, IMenuItem
    {
        public int ItemId { get; set; }
        public string Title;
    }

    public class LayoutInflater : Java.Lang.Object
    {
        private static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

        internal LayoutInflater()
        {
        }

        // Only the app's call, with attachToRoot false, is served: the view is returned unattached.
        public View Inflate(int resource, ViewGroup root, bool attachToRoot) => Build(Resources.Read("layout", Resources.Name("Layout", resource)));

        private static View Build(XElement element)
        {
            string name = element.Name.LocalName.Split('.').Last();
            // Only types in this assembly are searched, by the last segment of the tag, so a
            // custom view class from the app fails to inflate, unlike Android.
            Type type = typeof(View).Assembly.GetTypes().FirstOrDefault(t => t.Name == name && typeof(View).IsAssignableFrom(t))
                ?? throw new Exception("Error inflating class " + element.Name);
            View view = (View)Activator.CreateInstance(type);
            foreach (XAttribute attribute in element.Attributes())
            {
                // Any other attribute, such as sizes, orientation or android:visibility, is
                // skipped and has no effect here, unlike Android.
                switch (attribute.Name.LocalName)
                {
                    case "id":
                        view.Id = Resources.Id(attribute.Value);
                        break;
                    case "text":
                        ((TextView)view).Text = Resources.Text(attribute.Value);
                        break;
                    case "adUnitId":
                        ((AdView)view).AdUnitId = Resources.Text(attribute.Value);
                        break;
                    case "menu":
                        ((BottomNavigationView)view).Items = Resources.Read("menu", attribute.Value.Split('/')[1]).Elements("item")
                            .Select(i => new MenuItem { ItemId = Resources.Id((string)i.Attribute(android + "id")), Title = Resources.Text((string)i.Attribute(android + "title")) })
                            .ToList();
                        break;
                }
            }
            (view as ViewGroup)?.Children.AddRange(element.Elements().Select(Build));
            return view;
        }
    }
}
