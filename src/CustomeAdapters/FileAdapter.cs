/*
 * Shows each FileItem as a FileCell row with its name and a download button. GetView reuses a
 * recycled view when one is given, writes the entry's name into it and attaches a new click
 * listener carrying that entry's link. A click asks MainActivity to show an ad and then passes the
 * link to a new FileViewModel, which queues the download; any exception becomes a short toast with
 * its message.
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
    public class FileAdapter : BaseAdapter
    {

        private readonly Activity activity;
        private readonly Context con;
        private readonly List<FileItem> files;

        public FileAdapter(Activity activity, Context con, List<FileItem> files)
        {
            this.activity = activity;
            this.files = files;
            this.con = con;
        }

        public override int Count => files.Count;

        public override Java.Lang.Object GetItem(int position) => null;

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A reused row keeps its previous name and listener, so both are replaced below on
            // every bind.
            View view = convertView ?? activity.LayoutInflater.Inflate(TelnoDor.Resource.Layout.FileCell, parent, false);
            TextView fileName = view.FindViewById<TextView>(TelnoDor.Resource.Id.txtFileName);
            Button button = view.FindViewById<Button>(TelnoDor.Resource.Id.btnDownload);
            fileName.Text = files[position].name;
            // A new listener on every bind keeps a recycled row's button tied to the link at its
            // current position.
            button.SetOnClickListener(new ButtonClickListener(activity, con, files[position].link));
            return view;
        }

        public class ViewHolder : Java.Lang.Object
        {
            public TextView txtFileName { get; set; }
            public Button btnDownload { get; set; }
        }

        class ButtonClickListener : Java.Lang.Object, View.IOnClickListener
        {
            private readonly Context con;
            private readonly Activity activity;
            private readonly string fileLink;
            FileViewModel fileVm;

            public ButtonClickListener(Activity activity, Context con, string link)
            {
                this.activity = activity;
                this.fileLink = link;
                this.con = con;
                fileVm = new FileViewModel();
            }

            public void OnClick(View v)
            {
                try
                {
                    // The ad request runs before the download, so an exception there skips the
                    // download and only shows the toast.
                    MainActivity.getInstance().showAd();
                    fileVm.downloadFile(fileLink, con);
                }
                catch (Exception ex)
                {
                    Toast.MakeText(Application.Context, ex.Message, ToastLength.Short).Show();
                }
            }
        }
    }
}
