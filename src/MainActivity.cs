/*
 * Shows a single list view whose adapter is swapped between beats, files and notifications as the
 * user picks bottom-navigation items, with each list fetched from its view model. OnCreate builds
 * the UI, loads the beats list and then publishes the activity through a static field. A banner ad
 * loads at start-up. The interstitial is created there but first requested in OnResume when not
 * yet loaded, and requested again each time one is closed. A loaded interstitial is shown when the
 * beats or files tab is picked and on back press.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.Design.Widget;
using Android.Content.Res;
using Android.Widget;
using Android.Views;
using TelnoDor.ViewModels;
using Android.Content;
using TelnoDor.CustomeAdapters;
using TelnoDor.Models;
using Android.Gms.Ads;

namespace TelnoDor
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppThemeCustom", MainLauncher = true)]
    public class MainActivity : AppCompatActivity, BottomNavigationView.IOnNavigationItemSelectedListener
    {
        /// <summary>
        /// Each list holds the result of the latest fetch for its tab and is handed to that tab's
        /// adapter.
        /// </summary>
        private List<BeatItem> myBeats;
        private List<FileItem> myFiles;
        private List<NotificationItem> myNotifications;
        private ListView listView;
        private BeatViewModel beatViewModel;
        private FileViewModel fileViewModel;
        private NotificationViewModel notificationViewModel;
        private Context context;
        private ProgressBar progressBar;
        /// <summary>
        /// Assigned only after the first LoadBeats returns, so getInstance called during that load
        /// yields whatever was stored before.
        /// </summary>
        private static MainActivity instance;
        protected AdView mAdView;
        protected InterstitialAd mInterstitialAd;

        public MainActivity()
        {
            // The view models are built with the activity object, before OnCreate, so all loaders
            // can use them.
            beatViewModel = new BeatViewModel();
            fileViewModel = new FileViewModel();
            notificationViewModel = new NotificationViewModel();
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_main);
            mAdView = FindViewById<AdView>(Resource.Id.adView);
            var adRequest = new AdRequest.Builder().Build();
            mAdView.LoadAd(adRequest);
            // No ad is requested here; OnResume, which follows OnCreate, requests one because
            // IsLoaded is still false.
            this.mInterstitialAd = new InterstitialAd(this);
            this.mInterstitialAd.AdUnitId = GetString(Resource.String.test_ad_unit_id);
            this.mInterstitialAd.AdListener = new AdListener(this);
            progressBar = FindViewById<ProgressBar>(Resource.Id.progressBar);
            progressBar.Visibility = ViewStates.Visible;

            BottomNavigationView bottomNavigationView = FindViewById<BottomNavigationView>(Resource.Id.bottom_navigation);
            bottomNavigationView.SetOnNavigationItemSelectedListener(this);

            // This also assigns listView, which LoadFiles and LoadNotifications clear before they
            // replace its adapter, so it must run first.
            LoadBeats();
            instance = this;
        }

        public static MainActivity getInstance()
        {
            return instance;
        }

        //load beats 
        private void LoadBeats()
        {
            try
            {
                progressBar.Visibility = ViewStates.Visible;
                // listView is set before the fetch, so later tabs can still clear it if fetching
                // beats throws.
                listView = (ListView)FindViewById(Resource.Id.mListView);
                context = this;

                // getBeats returns the list directly, so the fetch runs on the calling UI thread
                // before the adapter is bound.
                myBeats = beatViewModel.getBeats();
                BeatAdapter beatAdapter = new BeatAdapter(this, context, myBeats);
                listView.Adapter = beatAdapter;
                progressBar.Visibility = ViewStates.Invisible;
            }
            catch (System.Net.WebException)
            {
                Toast.MakeText(this, "NO INERNET CONNECTION!", ToastLength.Long).Show();
                progressBar.Visibility = ViewStates.Invisible;
            }
            catch (Exception e)
            {
                Toast.MakeText(this, e.Message, ToastLength.Long).Show();
                progressBar.Visibility = ViewStates.Invisible;
            }
        }

        public void showAd()
        {
            // Show is skipped when no interstitial has finished loading, so the call never waits
            // for one.
            if (mInterstitialAd.IsLoaded)
            {
                mInterstitialAd.Show();
            }
        }

        //load beat files
        private void LoadFiles()
        {
            try
            {
                if (mInterstitialAd.IsLoaded)
                {
                    mInterstitialAd.Show();
                }
                progressBar.Visibility = ViewStates.Visible;
                // Detaches the current adapter before the files adapter is built, so the old list
                // is not left in place while files are fetched.
                listView.SetAdapter(null);
                listView = (ListView)FindViewById(Resource.Id.mListView);
                context = this;

                myFiles = fileViewModel.getFiles();
                FileAdapter fileAdapter = new FileAdapter(this, context, myFiles);
                listView.Adapter = fileAdapter;
                progressBar.Visibility = ViewStates.Invisible;
            }
            catch (System.Net.WebException)
            {
                Toast.MakeText(this, "NO INERNET CONNECTION!", ToastLength.Long).Show();
                progressBar.Visibility = ViewStates.Invisible;
            }
            catch (Exception e)
            {
                Toast.MakeText(this, e.Message, ToastLength.Long).Show();
                progressBar.Visibility = ViewStates.Invisible;
            }
        }

        private void LoadNotifications()
        {
            try
            {
                progressBar.Visibility = ViewStates.Visible;
                // Same swap as LoadFiles, but no interstitial is shown for the notifications tab.
                listView.SetAdapter(null);
                listView = (ListView)FindViewById(Resource.Id.mListView);
                context = this;

                myNotifications = notificationViewModel.getNotifications();
                NotificationAdapter notificationAdapter = new NotificationAdapter(this, context, myNotifications);
                listView.Adapter = notificationAdapter;
                progressBar.Visibility = ViewStates.Invisible;
            }
            catch (System.Net.WebException)
            {
                Toast.MakeText(this, "NO INERNET CONNECTION!", ToastLength.Long).Show();
                progressBar.Visibility = ViewStates.Invisible;
            }
            catch (Exception e)
            {
                Toast.MakeText(this, e.Message, ToastLength.Long).Show();
                progressBar.Visibility = ViewStates.Invisible;
            }
        }

        public bool OnNavigationItemSelected(IMenuItem item)
        {

            // Returning true makes the bottom navigation mark the item as selected. An unknown id
            // returns false and leaves the selection as it was.
            switch (item.ItemId)
            {
                case Resource.Id.notification:
                    LoadNotifications();
                    return true;
                case Resource.Id.beat:
                    // Beats shows the ad here, while the files tab shows it inside LoadFiles.
                    showAd();
                    LoadBeats();
                    return true;
                case Resource.Id.file:
                    LoadFiles();
                    return true;
                default:
                    return false;
            }
        }

        protected void RequestNewInterstitial()
        {
            var adRequest = new AdRequest.Builder().Build();
            mInterstitialAd.LoadAd(adRequest);
        }

        public override void OnBackPressed()
        {

            // The ad is shown before base.OnBackPressed, so the back action still runs whether or
            // not an ad was ready.
            if (mInterstitialAd.IsLoaded)
            {
                mInterstitialAd.Show();
            }
            base.OnBackPressed();
        }

        protected override void OnPause()
        {
            // The null checks here and in OnResume and OnDestroy guard the case where OnCreate
            // stopped before mAdView was assigned.
            if (mAdView != null)
            {
                mAdView.Pause();
            }
            base.OnPause();
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (mAdView != null)
            {
                mAdView.Resume();
            }
            // Starts a load only when none is ready, which avoids replacing an ad that has already
            // loaded.
            if (!mInterstitialAd.IsLoaded)
            {
                RequestNewInterstitial();
            }
        }

        protected override void OnDestroy()
        {
            if (mAdView != null)
            {
                mAdView.Destroy();
            }
            base.OnDestroy();
        }

        /// <summary>
        /// Keeps a reference to the owning activity so that closing an interstitial can request the
        /// next one.
        /// </summary>
        class AdListener : Android.Gms.Ads.AdListener
        {
            private MainActivity that;

            public AdListener(MainActivity activity)
            {
                that = activity;
            }

            public override void OnAdClosed()
            {
                // After a close the interstitial is no longer loaded, so a fresh request keeps one
                // available for the next show.
                that.RequestNewInterstitial();
            }
        }

        
    }
}
