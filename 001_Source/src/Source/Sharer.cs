/*
 * Opens the system share chooser for a local image or video file, or for plain text, starting it
 * from the application context. StartShare builds an ACTION_SEND intent from ShareContent
 * according to its ShareMediaType. Media files are turned into content URIs by a FileProvider, and
 * text goes into the text, subject and title extras.
 */
using System;
using Android.App;
using Android.Content;
using Android.Net;
using Android.Provider;
using Java.IO;
using Android.OS;
using Android.Media;
using Android.Graphics;
using Android.Runtime;
using Android.Graphics.Drawables;
using Java.Nio.Channels;
using Java.Util;
using Java.Net;

namespace sharelibrary
{
    public class ShareLibrary
    {
        public class ShareContent
        {
            public string Text = string.Empty;
            public string Title = string.Empty;
            public string ThumbnailURL = string.Empty;
            public string MainURL = string.Empty;
            public string FileName = string.Empty;
            public string FolderName = string.Empty;
            /// <summary>
            /// Defaults to IMAGE, so a content whose type is never set is shared as an image file.
            /// </summary>
            public SHARE_TYPE ShareMediaType = SHARE_TYPE.IMAGE;
            public ShareContent()
            {

            }
        }

        public enum SHARE_TYPE
        {
            IMAGE = 0,
            VIDEO,
            TEXT
        }

        /// <summary>
        /// Holds the most recently built share intent; StartShare replaces it on every call.
        /// </summary>
        private Intent gShareIntent = null;

        public ShareLibrary()
        {
            Context lBaseContext = Application.Context;

        }

        public void StartShare(ShareContent inShareContent)
        {
            switch (inShareContent.ShareMediaType)
            {
                case SHARE_TYPE.IMAGE:
                case SHARE_TYPE.VIDEO:
                    string lShareType = string.Empty;
                    string lShareFileName = string.Empty;

                    if (inShareContent.ShareMediaType == SHARE_TYPE.VIDEO)
                    {
                        lShareFileName = @"SoltetroShare.mp4";
                        lShareType = @"video/*";
                    }
                    else
                    {
                        lShareFileName = @"SoltetroShare.png";
                        lShareType = @"image/*";
                    }

                    gShareIntent = new Intent(Intent.ActionSend);
                    gShareIntent.SetType(lShareType);

                    // MainURL is read as a local file path here; if the provider cannot map it, a
                    // null stream extra is sent.
                    gShareIntent.PutExtra(Intent.ExtraStream, GetShareProviderURI(inShareContent.MainURL));
                    break;
                case SHARE_TYPE.TEXT:
                    gShareIntent = new Intent(Intent.ActionSend);

                    gShareIntent.PutExtra(Intent.ExtraText, inShareContent.Text);
                    // In text mode MainURL is sent as the subject rather than as a stream.
                    gShareIntent.PutExtra(Intent.ExtraSubject, inShareContent.MainURL);
                    gShareIntent.PutExtra(Intent.ExtraTitle, inShareContent.Title);
                    gShareIntent.AddFlags(ActivityFlags.GrantReadUriPermission);
                    gShareIntent.SetType(@"text/plain");
                    break;
                default:
                    break;
            }

            Intent lChooser = Intent.CreateChooser(gShareIntent, "Share using?");

            // Starting an activity from a non-activity context needs NEW_TASK; before Lollipop
            // SetFlags replaces any existing flags, while later versions add to them.
            if (Build.VERSION.SdkInt < BuildVersionCodes.Lollipop)
            {
                lChooser.SetFlags(ActivityFlags.NewTask);
            }
            else
            {
                lChooser.AddFlags(ActivityFlags.NewTask);
            }

            Application.Context.StartActivity(lChooser);

        }

        private Android.Net.Uri GetShareProviderURI(string inSourceFilePath)
        {
            try
            {
                File lTargetFile = new File(inSourceFilePath);

                // Throws when the file lies outside the paths the provider is configured to share;
                // that case is caught and null is returned.
                return Android.Support.V4.Content.FileProvider.GetUriForFile(
                    Application.Context, "com.soltetrodesign.fileprovider", lTargetFile);
            }
            catch (Exception eError)
            {
                string lError = eError.Message;
                return null;
            }
        }   
    }
}
