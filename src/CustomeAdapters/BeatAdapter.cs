/*
 * Shows each BeatItem as a BeatCell row with its name and a download button. GetView reuses a
 * recycled view when one is given, fills it from the entry at that position and attaches a new
 * click listener that holds that entry's link. A click first requests an ad from MainActivity,
 * then hands the link to a new BeatViewModel, which queues the download; any exception's message
 * is shown as a toast.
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
    public class BeatAdapter : BaseAdapter
    {

        private readonly Activity activity;
        private readonly Context con;
        private readonly List<BeatItem> beats;

        public BeatAdapter(Activity activity, Context con, List<BeatItem> beats)
        {
            this.activity = activity;
            this.beats = beats;
            this.con = con;
        }

        public override int Count => beats.Count;

        public override Java.Lang.Object GetItem(int position) => null;

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row still has its old text and listener, so both are overwritten below on
            // every bind.
            View view = convertView ?? activity.LayoutInflater.Inflate(TelnoDor.Resource.Layout.BeatCell, parent, false);
            TextView beatName = view.FindViewById<TextView>(TelnoDor.Resource.Id.txtBeatName);
            Button button = view.FindViewById<Button>(TelnoDor.Resource.Id.btnDownload);
            beatName.Text = beats[position].name;
            // Replacing the listener on each bind makes a reused row's button download the link of
            // the position it now shows.
            button.SetOnClickListener(new ButtonClickListener(activity, con, beats[position].link));
            return view;
        }

        public class ViewHolder : Java.Lang.Object
        {
            public TextView txtBeatName { get; set; }
            public Button btnDownload { get; set; }
        }

        class ButtonClickListener : Java.Lang.Object, View.IOnClickListener
        {
            private readonly Context con;
            private readonly Activity activity;
            private readonly string beatLink;
            BeatViewModel btVm;

            public ButtonClickListener(Activity activity, Context con, string link)
            {
                this.activity = activity;
                this.beatLink = link;
                this.con = con;
                btVm = new BeatViewModel();
            }

            public void OnClick(View v)
            {
                try
                {
                    // If the ad call throws, the download line is skipped and only the toast
                    // appears.
                    MainActivity.getInstance().showAd();
                    btVm.downloadBeat(beatLink, con);
                }catch(Exception ex)
                {
                    Toast.MakeText(Application.Context, ex.Message, ToastLength.Short).Show();
                }
            }
        }
    }
}
