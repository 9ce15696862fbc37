/*
 * Declares callback signatures for change notifications, some carrying a flag, title ID or data
 * stub, several with optional parameters so invokers may omit them.
 */
using System;
using System.Collections.Generic;
using GameTubePortable.Models;
using GameTubePortable.Helpers;

namespace GameTubePortable.ViewModels
{
    /// <summary>
    /// A call with no argument passes false, because the delegate's own declaration supplies the
    /// default.
    /// </summary>
    public delegate void Notify_ClubUpdated(bool _ClearScreen = false);
    public delegate void Notify_EnterFullScreen_Updated(bool _HideTitle, ShowcaseType _Type);
    /// <summary>
    /// A bare call passes false and REFRESH_DATA; the discount and game-info delegates share these
    /// defaults.
    /// </summary>
    public delegate void Notify_FriendUpdated(bool _ClearScreen = false, DATA_UPDATE_TYPE _Type = DATA_UPDATE_TYPE.REFRESH_DATA);
    public delegate void Notify_GameClip_Updated();
    public delegate void Notify_GameDiscountUpdated(bool _ClearScreen = false, DATA_UPDATE_TYPE _Type = DATA_UPDATE_TYPE.REFRESH_DATA);
    public delegate void Notify_GameInfoUpdated(bool _ClearScreen = false, DATA_UPDATE_TYPE _Type = DATA_UPDATE_TYPE.REFRESH_DATA);
    public delegate void Notify_GameProfileUpdated(GameDetailStub _GameProfileStub);
    public delegate void Notify_GamerTag_Changed(bool _Ready);
    public delegate void Notify_GoldGamesUpdated(List<GameStub> _GameStubList);
    public delegate void Notify_Language_Updated();
    public delegate void Notify_ProfilePageUpdated();
    public delegate void Notify_ProfileUpdated(ProfileStub _ProfileStub);
    public delegate void Notify_Setting_Language_Updated();
    /// <summary>
    /// The message defaults to empty, so results can be reported without text.
    /// </summary>
    public delegate void Notify_Setting_Updated(bool _Success, String _message = "");
    public delegate void Notify_SwitchToClubMode();
    public delegate void Notify_SwitchToFriendMode();
    /// <summary>
    /// Same shape as the game-info switch below, so one method can match both.
    /// </summary>
    public delegate void Notify_SwitchToGameDiscount(String _TitleID);
    public delegate void Notify_SwitchToGameInfo(String _TitleID);
    public delegate void Notify_Trigger_IAP();
}
