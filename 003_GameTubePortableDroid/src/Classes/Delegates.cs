/*
 * Declares delegate types for callbacks in three namespaces. They cover click handlers that take a
 * string tag or nothing, LoadingVisualManager button callbacks carrying a share type or a bool
 * choice, and fragment notifications carrying page, download, filter or update enums.
 */
namespace GameTubePortable
{
    public delegate void Notify_Click_Download(string _Tag);
    public delegate void Notify_Click_Share(string _Tag);
    public delegate void Notify_Click_Dismiss();
    public delegate void Notify_Click_QA();
    public delegate void Notify_Click_Login();
}

namespace GameTubePortable.Droid.Classes
{
    /// <summary>
    /// These signatures take LoadingVisualManager.SHARE_TYPE or a bool, so a handler receives which
    /// button variant fired rather than reading it from the sender.
    /// </summary>
    public delegate void Notify_Refresh_Button_Clicked();
    public delegate void Notify_Share_Button_Clicked(LoadingVisualManager.SHARE_TYPE _Type);
    public delegate void Notify_DVB_Dismiss_Button_Clicked(bool _Go_to_Gameinfo);
    public delegate void Notify_DVB_Authorization_Button_Clicked(bool _SignIn);
}

namespace GameTubePortable.Droid.Fragments
{
    /// <summary>
    /// The fragment delegates pass enums such as FilterType and DATA_UPDATE_TYPE, so a single
    /// handler can tell which list or kind of update raised it.
    /// </summary>
    public delegate void Notify_MediaDownloadTriggerd(PAGE_TYPE _PageType, DOWNLOAD_TYPE _DownloadType);
    public delegate void Notify_FriendDataUpdated(DATA_UPDATE_TYPE _Type);
    public delegate void Notify_FriendSwipeRefresh(FilterType _Type);
    public delegate void Notify_GameInfoDataUpdated(FilterType _Type, DATA_UPDATE_TYPE _UpdateType);
    public delegate void Notify_GameInfoSwipeRefresh(FilterType _Type);
    public delegate void Notify_GameDiscountDataUpdated(FilterType _Type, DATA_UPDATE_TYPE _UpdateType);
    public delegate void Notify_GameDiscountSwipeRefresh(FilterType _Type);
    /// <summary>
    /// The club delegates take no arguments, unlike the game info and game discount ones, so their
    /// handlers get no filter or update type.
    /// </summary>
    public delegate void Notify_ClubDataUpdated();
    public delegate void Notify_ClubSwipeRefresh();
}
