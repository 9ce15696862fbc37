namespace GameTubePortable.Droid
{
    public partial class Resource
    {
        public partial class Animation
        {
            /// <summary>
            /// Constants in each nested class share a common prefix per resource kind and step by
            /// one in name order. Code uses them as resource IDs, so they must equal the IDs in the
            /// packaged resources.
            /// </summary>
            public const int dismiss_bulletinboard = 0x7f010000;
            public const int extendbulletinboard = 0x7f010001;
            public const int proccessing_button_extend = 0x7f010002;
            public const int proccessing_button_shorten = 0x7f010003;
            public const int proccessing_screen_hide = 0x7f010004;
            public const int proccessing_screen_show = 0x7f010005;
            public const int shortenbulletinboard = 0x7f010006;
            public const int show_bulletinboard = 0x7f010007;
        }

        public partial class Color
        {
            /// <summary>
            /// const values are copied into every call site at compile time. Changing one means
            /// rebuilding everything that uses it.
            /// </summary>
            public const int primary = 0x7f050000;
            public const int super_dark_blue = 0x7f050001;
            public const int xboxGreen = 0x7f050002;
        }

        public partial class Drawable
        {
            public const int anim_enter_from_right = 0x7f070000;
            public const int anim_exit_from_left = 0x7f070001;
            public const int BalloonA = 0x7f070002;
            public const int BalloonC = 0x7f070003;
            public const int BalloonD = 0x7f070004;
            public const int button_Clip_Downloaded = 0x7f070005;
            public const int button_Clip_DownloadStored = 0x7f070006;
            public const int ic_download_done = 0x7f070007;
            public const int ic_filter = 0x7f070008;
            public const int ic_filter_remove = 0x7f070009;
            public const int ic_friend = 0x7f07000a;
            public const int ic_menu_black_24dp = 0x7f07000b;
            public const int Icon = 0x7f07000c;
        }

        public partial class Id
        {
            /// <summary>
            /// FindViewById returns the view with exactly this ID, or null when the inflated layout
            /// has none. A wrong value surfaces as a null view or as the wrong widget.
            /// </summary>
            public const int appBarLayout = 0x7f0a0000;
            public const int BulletinBoardBackground = 0x7f0a0001;
            public const int BulletinBoardBlock = 0x7f0a0002;
            public const int BulletinBoardButtonLayout = 0x7f0a0003;
            public const int BulletinBoardLayout = 0x7f0a0004;
            public const int BulletinBoardProgressBar = 0x7f0a0005;
            public const int BulletinBoardRelativeView = 0x7f0a0006;
            public const int BulletinBoardText = 0x7f0a0007;
            public const int bulletinBoardView = 0x7f0a0008;
            public const int buttonLeft = 0x7f0a0009;
            public const int buttonRight = 0x7f0a000a;
            public const int commonmediaviewpager = 0x7f0a000b;
            public const int drawer_layout = 0x7f0a000c;
            public const int exitFriendPage = 0x7f0a000d;
            public const int exitFriendPage_Shadow = 0x7f0a000e;
            public const int FragmentGameClip = 0x7f0a000f;
            public const int FragmentScreenShot = 0x7f0a0010;
            public const int FriendDesignation = 0x7f0a0011;
            public const int friendviewpager = 0x7f0a0012;
            /// <summary>
            /// FragmentScreenShot looks up GameClipsListView, GameClipsSwipeRefreshLayout,
            /// ListHeaderLayout, GameClipsMediaHeader and MediaHeaderTextView in the
            /// GameClipListView layout.
            /// </summary>
            public const int GameClipsListView = 0x7f0a0013;
            public const int GameClipsMediaHeader = 0x7f0a0014;
            public const int GameClipsSwipeRefreshLayout = 0x7f0a0015;
            public const int gamediscountviewpager = 0x7f0a0016;
            public const int GameInfoViewPager = 0x7f0a0017;
            public const int gameinfoviewpager = 0x7f0a0018;
            public const int gotoXBOXStore = 0x7f0a0019;
            public const int gotoXBOXStore_Shadow = 0x7f0a001a;
            /// <summary>
            /// Several names differ only in letter case, such as HeaderLayOut and headerLayout,
            /// ListHeaderLayout and ListHeaderlayout, MediaViewPager and mediaviewpager, and
            /// toolBarSearch and toolbarSearch. Each is a separate constant with its own value, so
            /// the exact casing picks the view.
            /// </summary>
            public const int HeaderLayOut = 0x7f0a001b;
            public const int headerLayout = 0x7f0a001c;
            public const int image_thumbnail = 0x7f0a001d;
            public const int imagebutton_closeSingle = 0x7f0a001e;
            public const int imageViewCoverImage = 0x7f0a001f;
            public const int imageViewGamertag = 0x7f0a0020;
            public const int imgLayout_LoadingImage_Background = 0x7f0a0021;
            public const int layoutLoadingBlock = 0x7f0a0022;
            public const int layoutPage_LoadingButtons = 0x7f0a0023;
            public const int layoutPage_Progress = 0x7f0a0024;
            public const int layoutVisual_Loading = 0x7f0a0025;
            public const int linearlayout_Advertisemnet = 0x7f0a0026;
            public const int list_Author_Image = 0x7f0a0027;
            public const int list_button_DismissButton = 0x7f0a0028;
            public const int list_button_Download = 0x7f0a0029;
            public const int list_button_DownloadButton = 0x7f0a002a;
            public const int list_button_purchase = 0x7f0a002b;
            public const int list_button_QAButton = 0x7f0a002c;
            public const int list_button_recording = 0x7f0a002d;
            public const int list_button_Share = 0x7f0a002e;
            public const int list_button_ShareButton = 0x7f0a002f;
            public const int list_DownloadButtonBorder = 0x7f0a0030;
            public const int list_entry_Advert = 0x7f0a0031;
            public const int list_entry_Advert_Layout = 0x7f0a0032;
            public const int list_entry_gamertag = 0x7f0a0033;
            public const int list_entry_header = 0x7f0a0034;
            public const int list_entry_thumbimg = 0x7f0a0035;
            public const int list_entry_thumbimgA = 0x7f0a0036;
            public const int list_entry_thumbimgB = 0x7f0a0037;
            public const int list_entry_thumbimgC = 0x7f0a0038;
            public const int list_entry_thumbimgD = 0x7f0a0039;
            public const int list_entry_thumbimgE = 0x7f0a003a;
            public const int list_entry_thumbimgF = 0x7f0a003b;
            public const int list_entry_thumbimgG = 0x7f0a003c;
            public const int list_entry_thumbimgH = 0x7f0a003d;
            public const int list_entry_thumbimgI = 0x7f0a003e;
            public const int list_entry_Tips = 0x7f0a003f;
            public const int list_entry_Tips_Layout = 0x7f0a0040;
            public const int list_entry_title = 0x7f0a0041;
            public const int list_header_id = 0x7f0a0042;
            public const int list_header_layout = 0x7f0a0043;
            public const int list_header_line = 0x7f0a0044;
            public const int list_image_play = 0x7f0a0045;
            public const int list_like_number = 0x7f0a0046;
            public const int list_member_a_date = 0x7f0a0047;
            public const int list_member_a_discount = 0x7f0a0048;
            public const int list_member_a_price = 0x7f0a0049;
            public const int list_member_a_type = 0x7f0a004a;
            public const int list_member_b_date = 0x7f0a004b;
            public const int list_member_b_discount = 0x7f0a004c;
            public const int list_member_b_price = 0x7f0a004d;
            public const int list_member_b_type = 0x7f0a004e;
            public const int list_original_price = 0x7f0a004f;
            public const int list_rating_layout = 0x7f0a0050;
            public const int list_rating_object = 0x7f0a0051;
            public const int list_ShareButtonBorder = 0x7f0a0052;
            public const int list_tag_ENH = 0x7f0a0053;
            public const int list_tag_PRE = 0x7f0a0054;
            public const int list_tag_XGP = 0x7f0a0055;
            public const int list_tag_XPA = 0x7f0a0056;
            public const int list_text_description = 0x7f0a0057;
            public const int list_tips_content = 0x7f0a0058;
            /// <summary>
            /// This is the casing FragmentScreenShot uses. ListHeaderlayout on the next line is a
            /// different ID.
            /// </summary>
            public const int ListHeaderLayout = 0x7f0a0059;
            public const int ListHeaderlayout = 0x7f0a005a;
            public const int listItemHeader_TextView_Title = 0x7f0a005b;
            public const int ListView_Friend = 0x7f0a005c;
            public const int ListView_Media_DataList = 0x7f0a005d;
            public const int listViewclub = 0x7f0a005e;
            public const int listViewGameInfo = 0x7f0a005f;
            public const int MEDIA_HEADER = 0x7f0a0060;
            public const int MediaDataLayout = 0x7f0a0061;
            public const int MediaHeaderTextView = 0x7f0a0062;
            public const int MediaViewPager = 0x7f0a0063;
            public const int mediaviewpager = 0x7f0a0064;
            public const int nav_change_user = 0x7f0a0065;
            public const int nav_facebook = 0x7f0a0066;
            public const int nav_friend_center = 0x7f0a0067;
            public const int nav_friends = 0x7f0a0068;
            public const int nav_gamediscount = 0x7f0a0069;
            public const int nav_help = 0x7f0a006a;
            public const int nav_mymedia = 0x7f0a006b;
            public const int nav_removead = 0x7f0a006c;
            public const int nav_restorepurchase = 0x7f0a006d;
            public const int nav_settings = 0x7f0a006e;
            public const int nav_show_room = 0x7f0a006f;
            public const int nav_view = 0x7f0a0070;
            public const int player_container = 0x7f0a0071;
            public const int progressBar1 = 0x7f0a0072;
            public const int progressbar_view = 0x7f0a0073;
            public const int refresh_page = 0x7f0a0074;
            public const int relativelayout_gameclip = 0x7f0a0075;
            /// <summary>
            /// The setup_ entries are the views FragmentSetup looks up in the fragment_setup
            /// layout. Renaming one breaks that lookup at compile time.
            /// </summary>
            public const int setup_apply_button = 0x7f0a0076;
            public const int setup_gamertag_layout = 0x7f0a0077;
            public const int setup_gamertag_text = 0x7f0a0078;
            public const int setup_info_text = 0x7f0a0079;
            public const int setup_language_list = 0x7f0a007a;
            public const int setup_language_title = 0x7f0a00aa;
            public const int setup_layout = 0x7f0a007b;
            public const int setup_login_page = 0x7f0a007c;
            public const int setup_notification_switch = 0x7f0a007d;
            public const int setup_settings_page = 0x7f0a007e;
            public const int setup_signin_button = 0x7f0a007f;
            public const int setup_skip_button = 0x7f0a0080;
            public const int setup_webview = 0x7f0a0081;
            public const int swipelayoutclub = 0x7f0a0082;
            public const int SwipeRefreshLayout = 0x7f0a0083;
            public const int textView_media_title = 0x7f0a0084;
            public const int textViewGamerTag = 0x7f0a0085;
            public const int toolbar = 0x7f0a0086;
            public const int toolbar_title = 0x7f0a0087;
            public const int toolBarButton = 0x7f0a0088;
            public const int toolBarFilter = 0x7f0a0089;
            public const int toolbarFilter = 0x7f0a008a;
            public const int toolbarFriendGamericon = 0x7f0a008b;
            public const int toolbarFriendProfile = 0x7f0a008c;
            public const int toolbarGamericon = 0x7f0a008d;
            public const int toolBarLayout = 0x7f0a008e;
            public const int toolBarLayout1 = 0x7f0a008f;
            public const int toolbarProfile = 0x7f0a0090;
            public const int toolBarSearch = 0x7f0a0091;
            public const int toolbarSearch = 0x7f0a0092;
            public const int toolbarSearchBack = 0x7f0a0093;
            public const int toolbarSearchClear = 0x7f0a0094;
            public const int toolbarSearchText = 0x7f0a0095;
            public const int toolbarTitle = 0x7f0a0096;
            public const int troubleshoot_page = 0x7f0a0097;
            public const int txtLayout_LoadingText = 0x7f0a0098;
            public const int UFragmentProfile_GametagInfo = 0x7f0a0099;
            public const int UFragmentProfile_ItemBackground = 0x7f0a009a;
            public const int UFragmentProfile_PictureProfile = 0x7f0a009b;
            public const int UFragmentProfile_PictureProfileBackground = 0x7f0a009c;
            public const int UFragmentProfile_TextProfileGameClip = 0x7f0a009d;
            public const int UFragmentProfile_TextProfileGameClipTitle = 0x7f0a009e;
            public const int UFragmentProfile_TextProfileGamertag = 0x7f0a009f;
            public const int UFragmentProfile_TextProfileGameScore = 0x7f0a00a0;
            public const int UFragmentProfile_TextProfileMessage = 0x7f0a00a1;
            public const int UFragmentProfile_TextProfilePlayer = 0x7f0a00a2;
            public const int UFragmentProfile_TextProfileScreenshot = 0x7f0a00a3;
            public const int UFragmentProfile_TextProfileVIP = 0x7f0a00a4;
            public const int UFragmentProfile_TextProfileVIPTitle = 0x7f0a00a5;
            public const int videoView_view = 0x7f0a00a6;
            public const int viewGameList = 0x7f0a00a7;
            public const int viewpager = 0x7f0a00a8;
            public const int viewSwipeRefreshWidget = 0x7f0a00a9;
        }

        public partial class Layout
        {
            /// <summary>
            /// Layout values are what inflater.Inflate receives. FragmentSetup uses fragment_setup,
            /// and FragmentScreenShot uses GameClipListView.
            /// </summary>
            public const int activity_main = 0x7f0c0000;
            public const int bulletin_board = 0x7f0c0001;
            public const int desgin_friendlistitem = 0x7f0c0002;
            public const int Fragment_CommonGameClip = 0x7f0c0003;
            public const int Fragment_Friend = 0x7f0c0004;
            public const int fragment_setup = 0x7f0c0005;
            public const int fragmentclub = 0x7f0c0006;
            public const int FragmentGameDiscount = 0x7f0c0007;
            public const int fragmentgameinfo = 0x7f0c0008;
            public const int gameclip_layout = 0x7f0c0009;
            public const int GameClipListView = 0x7f0c000a;
            public const int list_game_item = 0x7f0c000b;
            public const int list_item_gameclub_1 = 0x7f0c000c;
            public const int list_item_gameinfo_1 = 0x7f0c000d;
            public const int list_item_gameinfo_2 = 0x7f0c000e;
            public const int listitem_frame = 0x7f0c000f;
            public const int loading_overlay = 0x7f0c0010;
            public const int nav_header = 0x7f0c0011;
            public const int U_Fragment_Profile = 0x7f0c0012;
        }

        public partial class Menu
        {
            /// <summary>
            /// Resource is declared partial, so other declarations of the same class can add nested
            /// types and members alongside these.
            /// </summary>
            public const int nav_menu = 0x7f0d0000;
        }
    }
}
