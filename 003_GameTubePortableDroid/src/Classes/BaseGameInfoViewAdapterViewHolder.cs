/*
 * Declares an empty Java.Lang.Object subclass with only a parameterless constructor; it holds no
 * fields or behavior beyond what its base provides.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;

using GameTubePortable.Models;
using GameTubePortable.ViewModels;

using Debug = System.Diagnostics.Debug;
using Android.Gms.Ads;

namespace GameTubePortable.Droid.Classes
{
    internal class BaseGameInfoViewAdapterViewHolder : Java.Lang.Object
    {
        public BaseGameInfoViewAdapterViewHolder()
        {

        }
    }
}
