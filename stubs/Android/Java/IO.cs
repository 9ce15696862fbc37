// Stands in for Java.IO.File of Mono.Android, over the machine's file system.
using System.IO;
using System.Linq;

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            Path = path;
        }

        public File(File parent, string child) : this(System.IO.Path.Combine(parent.Path, child))
        {
        }

        public string Path { get; }

        public string AbsolutePath => System.IO.Path.GetFullPath(Path);

        public bool IsDirectory => Directory.Exists(Path);

        public bool Exists() => System.IO.File.Exists(Path) || Directory.Exists(Path);

        public bool Mkdirs()
        {
            if (Directory.Exists(Path))
            {
                return false;
            }
            Directory.CreateDirectory(Path);
            return true;
        }

        public bool SetWritable(bool writable) => Exists();

        public bool Delete()
        {
            if (System.IO.File.Exists(Path))
            {
                System.IO.File.Delete(Path);
                return true;
            }
            if (Directory.Exists(Path) && !Directory.EnumerateFileSystemEntries(Path).Any())
            {
                Directory.Delete(Path);
                return true;
            }
            return false;
        }

        public string[] List() => Directory.Exists(Path) ? Directory.EnumerateFileSystemEntries(Path).Select(System.IO.Path.GetFileName).ToArray() : null;

        public override string ToString() => Path;
    }
}
