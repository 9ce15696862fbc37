// Stands in for Android.Content.Intent of Mono.Android: an action, a type, data and extras, printable for the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x1,
        SingleTop = 0x20000000,
        NewTask = 0x10000000
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionMediaScannerScanFile = "android.intent.action.MEDIA_SCANNER_SCAN_FILE";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraTitle = "android.intent.extra.TITLE";
        private const string ActionChooser = "android.intent.action.CHOOSER";
        private const string ExtraIntent = "android.intent.extra.INTENT";

        private readonly Dictionary<string, object> _Extras = new Dictionary<string, object>();
        private string _Action;
        private string _Type;
        private Android.Net.Uri _Data;

        public Intent(string action)
        {
            _Action = action;
        }

        public Intent(string action, Android.Net.Uri uri) : this(action)
        {
            _Data = uri;
        }

        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        // The class an explicit intent names.
        internal Type Component { get; }

        public static Intent CreateChooser(Intent target, string title)
        {
            Intent tChooser = new Intent(ActionChooser);
            tChooser._Extras[ExtraIntent] = target;
            tChooser._Extras[ExtraTitle] = title;
            return tChooser;
        }

        public Intent SetType(string type)
        {
            _Type = type;
            return this;
        }

        public Intent SetData(Android.Net.Uri data)
        {
            _Data = data;
            return this;
        }

        /// <summary>
        /// Flags are dropped here and the intent is returned unchanged, while Android's setFlags
        /// and addFlags store them on the intent.
        /// </summary>
        public Intent SetFlags(ActivityFlags flags) => this;

        public Intent AddFlags(ActivityFlags flags) => this;

        public Intent PutExtra(string name, string value)
        {
            _Extras[name] = value;
            return this;
        }

        public Intent PutExtra(string name, int value)
        {
            _Extras[name] = value;
            return this;
        }

        public Intent PutExtra(string name, string[] value)
        {
            _Extras[name] = value;
            return this;
        }

        public Intent PutExtra(string name, Android.OS.IParcelable value)
        {
            _Extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name) => _Extras.GetValueOrDefault(name) as string;

        public int GetIntExtra(string name, int defaultValue) => _Extras.GetValueOrDefault(name) is int tValue ? tValue : defaultValue;

        public string[] GetStringArrayExtra(string name) => _Extras.GetValueOrDefault(name) as string[];

        public override string ToString()
        {
            // Prints every extra with its value, a nested intent in parentheses and a string array
            // in brackets, where Android's Intent.toString only notes that extras exist.
            return "action=" + _Action + " type=" + _Type + " data=" + _Data + " extras={" + string.Join(", ", _Extras.Select(e => e.Key + "=" + (e.Value is Intent ? "(" + e.Value + ")" : e.Value is string[] tArray ? "[" + string.Join(",", tArray) + "]" : e.Value))) + "}";
        }
    }
}
