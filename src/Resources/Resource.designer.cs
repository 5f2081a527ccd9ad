namespace TelnoDor
{
    public partial class Resource
    {
        public partial class Id
        {
            public const int adView = 0x7f080000;
            public const int beat = 0x7f080001;
            public const int bottom_navigation = 0x7f080002;
            public const int btnDownload = 0x7f080003;
            public const int file = 0x7f080004;
            public const int mListView = 0x7f080005;
            public const int messageNot = 0x7f080006;
            public const int notification = 0x7f080007;
            public const int progressBar = 0x7f080008;
            public const int titleNot = 0x7f080009;
            public const int txtBeatName = 0x7f08000a;
            public const int txtFileName = 0x7f08000b;
        }

        public partial class Layout
        {
            public const int activity_main = 0x7f0b0000;
            public const int BeatCell = 0x7f0b0001;
            public const int FileCell = 0x7f0b0002;
            public const int NotificationCell = 0x7f0b0003;
        }

        public partial class String
        {
            public const int app_name = 0x7f0f0000;
            public const int test_ad_unit_id = 0x7f0f0001;
        }
    }
}
