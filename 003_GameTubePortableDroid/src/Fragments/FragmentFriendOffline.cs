/*
 * Friend-list fragment that keeps all of FragmentFriend's behaviour but sets its filter to
 * FilterType.FRIEND_OFFLINE in the constructor, before any lifecycle callback can run.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using AndroidX.Fragment.App;
using AndroidX.SwipeRefreshLayout.Widget;

using GameTubePortable;
using GameTubePortable.Models;
using GameTubePortable.ViewModels;

using Xamarin.Essentials;

using XboxApi;

using GameTubePortable.Droid.Classes;

namespace GameTubePortable.Droid.Fragments
{
	public class FragmentFriendOffline : FragmentFriend
	{
		public FragmentFriendOffline() : base()
		{
			_FriendStatus = FilterType.FRIEND_OFFLINE;
		}
	}
}
