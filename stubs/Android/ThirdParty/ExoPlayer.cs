// Stands in for the Xamarin ExoPlayer 2.x binding (old API): the player keeps its playlist and, once prepared and
// told to play, loads the first item, renders a first frame and counts the position from then on; nothing is decoded.
using System;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using global::Android.Content;
using Com.Google.Android.Exoplayer2.Source;
using Com.Google.Android.Exoplayer2.Trackselection;

namespace Com.Google.Android.Exoplayer2
{
    public interface IPlayer
    {
    }

    public sealed class ExoPlayerFactory : Java.Lang.Object
    {
        public static SimpleExoPlayer NewSimpleInstance(Context context, TrackSelector trackSelector) => new SimpleExoPlayer();
    }

    public class SimpleExoPlayer : Java.Lang.Object, IPlayer
    {
        private static readonly HttpClient _Http = new HttpClient();
        private readonly Stopwatch _Clock = new Stopwatch();
        private bool _PlayWhenReady;
        private bool _Loading;

        internal SimpleExoPlayer()
        {
        }

        // The media of the playlist, the one playing first.
        internal global::Android.Net.Uri[] Playlist { get; private set; } = new global::Android.Net.Uri[0];

        public event EventHandler RenderedFirstFrame;

        public bool PlayWhenReady
        {
            get => _PlayWhenReady;
            set
            {
                _PlayWhenReady = value;
                // Setting false only stores the value: a clock that is already running keeps
                // counting, where ExoPlayer pauses playback.
                Play();
            }
        }

        /// <summary>
        /// Counts from the first rendered frame and never stops at the end of an item or moves on
        /// to the next one, unlike ExoPlayer's position within the current item.
        /// </summary>
        public long ContentPosition => _Clock.ElapsedMilliseconds;

        public void Prepare(IMediaSource mediaSource)
        {
            Playlist = ((MediaSource)mediaSource).Uris;
            Play();
        }

        public void Stop()
        {
            _Clock.Stop();
        }

        public void Release()
        {
            _Clock.Stop();
        }

        // Once prepared and playing, the player loads the first item; its first frame is then rendered on the player's
        // looper (the UI thread). An item that cannot be loaded shows nothing.
        private void Play()
        {
            if (_PlayWhenReady && Playlist.Length > 0 && !_Loading)
            {
                // _Loading is never cleared, so only the first playlist is loaded; a later Prepare
                // with new media changes Playlist but renders no new frame, unlike ExoPlayer.
                _Loading = true;
                Task.Run(async () =>
                {
                    try
                    {
                        using (HttpResponseMessage tResponse = await _Http.GetAsync(Playlist[0].ToString(), HttpCompletionOption.ResponseHeadersRead))
                        {
                            if (!tResponse.IsSuccessStatusCode)
                            {
                                // A failed request ends silently, where ExoPlayer reports a player
                                // error to its listeners.
                                return;
                            }
                        }
                    }
                    catch (Exception e) when (e is HttpRequestException || e is InvalidOperationException)
                    {
                        return;
                    }
                    global::Android.Stub.UiThread.Instance.Post(_ =>
                    {
                        _Clock.Start();
                        RenderedFirstFrame?.Invoke(this, EventArgs.Empty);
                    }, null);
                });
            }
        }
    }
}

namespace Com.Google.Android.Exoplayer2.Source
{
    public interface IMediaSource
    {
    }

    public abstract class MediaSource : Java.Lang.Object, IMediaSource
    {
        internal abstract global::Android.Net.Uri[] Uris { get; }
    }

    public sealed class ExtractorMediaSource : MediaSource
    {
        private readonly global::Android.Net.Uri _Uri;

        public ExtractorMediaSource(global::Android.Net.Uri uri, Upstream.IDataSourceFactory dataSourceFactory, Extractor.IExtractorsFactory extractorsFactory, global::Android.OS.Handler eventHandler, IEventListener eventListener)
        {
            _Uri = uri;
        }

        public interface IEventListener
        {
        }

        internal override global::Android.Net.Uri[] Uris => new[] { _Uri };
    }

    public sealed class ConcatenatingMediaSource : MediaSource
    {
        private readonly IMediaSource[] _MediaSources;

        public ConcatenatingMediaSource(params IMediaSource[] mediaSources)
        {
            _MediaSources = mediaSources;
        }

        internal override global::Android.Net.Uri[] Uris => _MediaSources.SelectMany(s => ((MediaSource)s).Uris).ToArray();
    }
}

namespace Com.Google.Android.Exoplayer2.Extractor
{
    public interface IExtractorsFactory
    {
    }

    public sealed class DefaultExtractorsFactory : Java.Lang.Object, IExtractorsFactory
    {
    }
}

namespace Com.Google.Android.Exoplayer2.Trackselection
{
    public interface ITrackSelectionFactory
    {
    }

    public abstract class TrackSelector : Java.Lang.Object
    {
    }

    public class AdaptiveTrackSelection : Java.Lang.Object
    {
        public class Factory : Java.Lang.Object, ITrackSelectionFactory
        {
            public Factory(Upstream.IBandwidthMeter bandwidthMeter)
            {
            }
        }
    }

    public class DefaultTrackSelector : TrackSelector
    {
        public DefaultTrackSelector(ITrackSelectionFactory adaptiveTrackSelectionFactory)
        {
        }
    }
}

namespace Com.Google.Android.Exoplayer2.Upstream
{
    public interface IBandwidthMeter
    {
    }

    public interface IDataSourceFactory
    {
    }

    public interface ITransferListener
    {
    }

    public sealed class DefaultBandwidthMeter : Java.Lang.Object, IBandwidthMeter
    {
    }

    public sealed class DefaultHttpDataSourceFactory : Java.Lang.Object, IDataSourceFactory
    {
        public DefaultHttpDataSourceFactory(string userAgent)
        {
        }
    }

    public sealed class DefaultDataSourceFactory : Java.Lang.Object, IDataSourceFactory
    {
        public DefaultDataSourceFactory(Context context, ITransferListener listener, IDataSourceFactory baseDataSourceFactory)
        {
        }
    }
}

namespace Com.Google.Android.Exoplayer2.Util
{
    public sealed class Util : Java.Lang.Object
    {
        /// <summary>
        /// A fixed suffix stands in for ExoPlayer's user agent, which also carries the app's
        /// version name and the Android release.
        /// </summary>
        public static string GetUserAgent(Context context, string applicationName) => applicationName + " (Linux;Android) ExoPlayerLib/2.x";
    }
}

namespace Com.Google.Android.Exoplayer2.UI
{
    // Shows the playlist of its player, the media playing first.
    public class PlayerView : global::Android.Widget.FrameLayout
    {
        public PlayerView(Context context) : base(context)
        {
        }

        public IPlayer Player { get; set; }

        internal override string Content => Player is SimpleExoPlayer tPlayer ? string.Join<global::Android.Net.Uri>(" ", tPlayer.Playlist) : null;
    }
}
