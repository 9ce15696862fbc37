/*
 * Release variant of FragmentGameInfo. The constructor sets _GameInfoType to FilterType.Release,
 * and loading updates go to the visual manager only for PAGE_GENRE_PSIMMED.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using FFImageLoading.Views;
using GameTubePortable.Droid.Classes;
using GameTubePortable.ViewModels;
using Java.Lang;
using AndroidX.Fragment.App;
using Android.Graphics;
using AndroidX.SwipeRefreshLayout.Widget;

namespace GameTubePortable.Droid.Fragments
{
	public class FragmentGameInfoRelease : FragmentGameInfo
	{
		public FragmentGameInfoRelease() : base()
		{
			_GameInfoType = FilterType.Release;
		}

		/// <summary>
		/// The release list answers to PAGE_GENRE_PSIMMED, and updates for any other page are
		/// ignored.
		/// </summary>
		protected override void HandleLoadingUpdated(GameTubePortable.Models.LOADING_TYPE _Type, string _Label, MENU_ITEM _MenuItem, bool _UpdateTextOnly = false, PAGE_TYPE _Page = PAGE_TYPE.PAGE_FIRST)
		{
			if (_Page != PAGE_TYPE.PAGE_GENRE_PSIMMED)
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
