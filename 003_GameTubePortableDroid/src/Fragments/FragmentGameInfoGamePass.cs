/*
 * Game Pass variant of FragmentGameInfo. The constructor sets _GameInfoType to
 * FilterType.GamePass, and loading updates go to the visual manager only for PAGE_GENRE_GAME_PASS.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.SwipeRefreshLayout.Widget;
using FFImageLoading.Views;
using GameTubePortable.Droid.Classes;
using GameTubePortable.ViewModels;
using Java.Lang;

namespace GameTubePortable.Droid.Fragments
{
	public class FragmentGameInfoGamePass : FragmentGameInfo
	{
		public FragmentGameInfoGamePass() : base() 
		{
			_GameInfoType = FilterType.GamePass;
		}

		/// <summary>
		/// Updates for other pages arrive through the same loading event and are ignored. A null
		/// visual manager also drops the update.
		/// </summary>
		protected override void HandleLoadingUpdated(GameTubePortable.Models.LOADING_TYPE _Type, string _Label, MENU_ITEM _MenuItem, bool _UpdateTextOnly = false, PAGE_TYPE _Page = PAGE_TYPE.PAGE_FIRST)
		{
			if(_Page != PAGE_TYPE.PAGE_GENRE_GAME_PASS)
            {
				return;
            }
					
			if (_LoadingVisualManager != null)
            {
				_LoadingVisualManager.HandleLoadingUpdated(_Type, _Label, _UpdateTextOnly);
			}
		}
	}
}
