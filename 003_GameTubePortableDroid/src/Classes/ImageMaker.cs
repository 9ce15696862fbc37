/*
 * Loads an image from an http(s) URL or a local file path into an ImageViewAsync with
 * FFImageLoading. The view either comes from the caller or is created from a context. Initialize
 * can hide the view first and can downsample the image, then starts the load. When the load
 * completes, a continuation on the caller's cancellation token crops the image to a circle if
 * asked, makes the view visible and passes the resulting bitmap to the optional callback. View
 * changes are made synchronously through the application's synchronization context.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using FFImageLoading.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using AndroidApp = Android.App.Application;
using System.Threading.Tasks;
using System.Threading;
using Android.Content;
using Android.Util;
using FFImageLoading.Work;
using FFImageLoading;
using Android.Views;
using Android.Widget;

namespace GameTubePortable.Droid.Classes
{
    public class ImageMaker
    {
        public delegate void Notify_Bitmap_Updated(Bitmap _bitmap);

        string _TargetImageUrl = null;
        private ImageViewAsync _DownloadedImage = null;
        private Notify_Bitmap_Updated Delegate_Notify_Bitmap_Updated;

        // Creates a new ImageViewAsync
        public ImageMaker(string _TargetURL, Context _Context = null, Notify_Bitmap_Updated _delegate = null)
        {
            _TargetImageUrl = _TargetURL;
            _DownloadedImage = new ImageViewAsync(_Context);

            Delegate_Notify_Bitmap_Updated = _delegate;
        }

        // Uses an existing ImageViewAsync
        public ImageMaker(string _TargetURL, View _view, Notify_Bitmap_Updated _delegate = null)
        {
            // When no view is given, every field stays null and Initialize later returns without
            // doing anything.
            if (_view is null)
            {
                return;
            }

            _TargetImageUrl = _TargetURL;
            // The cast throws if the view is not an ImageViewAsync.
            _DownloadedImage = (ImageViewAsync)_view;

            Delegate_Notify_Bitmap_Updated = _delegate;
        }

        public void Initialize(CancellationTokenSource _Token, bool _CircleImage = false, bool _ToHideBeforeDownload = true, int _Width = 0, int _Height = 0)
        {
            TaskParameter _imageHandlingLogic = null;
            Task<IScheduledWork> _ImageTask = null;

            if (_DownloadedImage is null)
            {
                return;
            }
            if (_TargetImageUrl is null)
            {
                return;
            }

            if (_ToHideBeforeDownload)
            {
                // Send blocks until the main context has hidden the view, so the image cannot
                // appear before the load starts. If the load fails or is cancelled, the view stays
                // hidden.
                AndroidApp.SynchronizationContext.Send(_ =>
                {
                    _DownloadedImage.Visibility = ViewStates.Invisible;
                }, null);

            }


            // The "http" prefix matches both http and https URLs; anything else is treated as a
            // file path.
            if (IsHTTPProtocol(_TargetImageUrl))
            {
                // Downsampling applies only when both sizes are non-zero; for example, width 100
                // with height 0 loads the image at full size.
                if(_Width != 0 && _Height != 0)
                {
                    _imageHandlingLogic = ImageService.Instance.LoadUrl(_TargetImageUrl).DownSampleInDip(_Width, _Height);
                }
                else
                {
                    _imageHandlingLogic = ImageService.Instance.LoadUrl(_TargetImageUrl);
                }
            }
            else
            {
                // Local file path
                if (_TargetImageUrl.StartsWith("file://"))
                {
                    _TargetImageUrl = Uri.UnescapeDataString(_TargetImageUrl).Remove(0, 7);
                }
                _imageHandlingLogic = ImageService.Instance.LoadFile(_TargetImageUrl);
            }

            _imageHandlingLogic.BitmapOptimizations(true);
            _ImageTask = _imageHandlingLogic.IntoAsync(_DownloadedImage);

            // The continuation is tied to the caller's token, so cancelling before the load ends
            // skips the layout step. Exceptions thrown while writing the image are caught and
            // ignored.
            _ImageTask.ContinueWith((TaskVar) =>
            {
                if (_ImageTask.IsFaulted || _ImageTask.IsCanceled)
                {
                        return;
                }
                else if (_ImageTask.IsCompleted)
                {
                    try
                    {
                        WriteImageToLayout(_CircleImage);
                    }
                    catch (Exception)
                    {
                    }
                }
            }, _Token.Token);
        }

        private void WriteImageToLayout(bool _CircleImage)
        {

            // Write image
            if (!(_DownloadedImage is null))
            {
                AndroidApp.SynchronizationContext.Send(_ =>
                {
                    try
                    {
                        // The new bitmap is sized to the drawable's intrinsic size, filled through
                        // the circular clip, and then replaces the view's image.
                        if (_CircleImage)
                        {
                            Drawable _Drawable = _DownloadedImage.Drawable;
                            Bitmap _CircleBitmap = Bitmap.CreateBitmap(_Drawable.IntrinsicWidth, _Drawable.IntrinsicHeight, Bitmap.Config.Argb8888);
                            GetCircleBitmap(_CircleBitmap, _Drawable);
                            _DownloadedImage.SetImageBitmap(_CircleBitmap);
                        }
                        _DownloadedImage.Visibility = ViewStates.Visible;
                    }
                    catch { }
                }, null);
                try
                {
                    // The callback gets the view's current bitmap, which is the circular one when
                    // cropping was done. If the drawable is not a BitmapDrawable, the cast throws,
                    // the exception is caught, and the callback is skipped.
                    Delegate_Notify_Bitmap_Updated?.Invoke(((BitmapDrawable)_DownloadedImage.Drawable).Bitmap);
                }
                catch { }
            }
        }

        private bool IsHTTPProtocol(string _Path)
        {
            return _Path.StartsWith("http");
        }


        public Bitmap GetCircleBitmap(Bitmap _TargetImage, Drawable _SourceDrabable)
        {
            int width = _TargetImage.Width;
            int height = _TargetImage.Height;
            Path path = new Path();
            // The circle is centred on the bitmap with radius half the shorter side, using integer
            // division. For example, 200×100 gives centre (100, 50) and radius 50.
            path.AddCircle(width / 2, height / 2, Math.Min(width, height) / 2, Path.Direction.Ccw);

            Canvas canvas = new Canvas(_TargetImage);
            canvas.ClipPath(path);

            // The bounds stretch the source drawable to the whole target, so only the part inside
            // the clip path is drawn onto it.
            _SourceDrabable.SetBounds(0, 0, width, height);
            _SourceDrabable.Draw(canvas);

            return _TargetImage;
        }
    }
}
