/*
 * Holds the address of the clip to play: Start turns a media item's main URI string into a Uri and
 * Reset clears it, so a caller reads VideoTargetUri after calling Start.
 */
using GameTubePortable.Models;
using System;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using GameTubePortable.XboxLive;

namespace GameTubePortable.ViewModels
{
    public class ClipPlayerViewModel : NotifyPropertyClass
	{
        //private
        private static readonly ClipPlayerViewModel _Instance = new ClipPlayerViewModel();

        //public property
        public static ClipPlayerViewModel Instance
        {
            get { return _Instance; }
        }

        private Uri _VideoTargetUri;
        public Uri VideoTargetUri
        {
            get { return _VideoTargetUri; }
            set { _VideoTargetUri = value; }
        }

        //Initialize
		public ClipPlayerViewModel() { }

        //Reset
        public void Reset() {
            _VideoTargetUri = null;
        }

        //start
        public void Start(MediaDataStub _GameClip)
        {
            // The Uri constructor throws if mainUri is null or is not a well-formed absolute URI,
            // and then the previous value stays in place.
            VideoTargetUri = new Uri(_GameClip.mainUri);
        }
	}
}
