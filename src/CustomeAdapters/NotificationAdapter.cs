/*
 * Shows each NotificationItem as a NotificationCell row with its title and message text. GetView
 * reuses a recycled view when one is given and overwrites both text fields from the entry at that
 * position; rows have no click handling.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using TelnoDor.Models;
using TelnoDor.ViewModels;

namespace TelnoDor.CustomeAdapters
{
    public class NotificationAdapter : BaseAdapter
    {

        private readonly Activity activity;
        private readonly Context con;
        private readonly List<NotificationItem> notifications;

        public NotificationAdapter(Activity activity, Context con, List<NotificationItem> notifications)
        {
            this.activity = activity;
            this.notifications = notifications;
            this.con = con;
        }

        /// <summary>
        /// The constructor keeps the list reference, so the count follows later changes to that
        /// same list.
        /// </summary>
        public override int Count => notifications.Count;

        public override Java.Lang.Object GetItem(int position) => null;

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Reused rows keep their previous text until the two assignments below replace it.
            View view = convertView ?? activity.LayoutInflater.Inflate(TelnoDor.Resource.Layout.NotificationCell, parent, false);
            TextView title = view.FindViewById<TextView>(TelnoDor.Resource.Id.titleNot);
            TextView message = view.FindViewById<TextView>(TelnoDor.Resource.Id.messageNot);
            title.Text = notifications[position].title;
            message.Text = notifications[position].message;
            return view;
        }

        public class ViewHolder : Java.Lang.Object
        {
            public TextView title { get; set; }
            public TextView message { get; set; }
        }
    }
}
