// Stands in for Java.Lang of Mono.Android: the base object every Java/Android class derives from, with the
// conversions Mono.Android gives it (int, string and string[] wrapped and unwrapped).
using System;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        private object _Value;

        public static implicit operator Object(int value) => new Object { _Value = value };

        public static implicit operator Object(string value) => value == null ? null : new String(value);

        public static implicit operator Object(string[] value) => value == null ? null : new Object { _Value = value };

        public static explicit operator string(Object value) => value?.ToString();

        public static explicit operator string[](Object value) => (string[])value?._Value;

        protected void Wrap(object value)
        {
            _Value = value;
        }

        public override string ToString()
        {
            return _Value?.ToString() ?? base.ToString();
        }

        /// <summary>
        /// Releases nothing in this stub; in Mono.Android it frees the object's Java peer.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public interface ICharSequence
    {
    }

    public sealed class String : Object, ICharSequence
    {
        public String(string s)
        {
            Wrap(s);
        }
    }

    public sealed class Class : Object
    {
        public static Class FromType(Type type)
        {
            Class tClass = new Class();
            tClass.Wrap(type);
            return tClass;
        }
    }

    public class Thread : Object
    {
        private readonly System.Action _Runnable;

        public Thread(System.Action runnable)
        {
            _Runnable = runnable;
        }

        public void Start()
        {
            new System.Threading.Thread(() => _Runnable()) { IsBackground = true }.Start();
        }
    }
}

namespace Java.Util
{
    // Only imported by the app.
    public class Date : Java.Lang.Object
    {
    }
}

namespace Java.Net
{
    // Only imported by the app; a namespace exists only when it holds a type.
    public abstract class URLConnection : Java.Lang.Object
    {
    }
}

namespace Java.Nio.Channels
{
    // Only imported by the app.
    public abstract class FileChannel : Java.Lang.Object
    {
    }
}

namespace Java.Sql
{
    // Only imported by the app.
    public class Timestamp : Java.Lang.Object
    {
    }
}
