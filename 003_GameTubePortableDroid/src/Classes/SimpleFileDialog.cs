using System.IO;
using System.Threading.Tasks;
using Android.Content;

namespace GameTubePortable.Droid.Classes
{
    public class SimpleFileDialog
    {
        public enum FileSelectionMode
        {
            FolderChooseRoot
        }

        public SimpleFileDialog(Context _ParentContext, FileSelectionMode _Mode)
        {
        }

        /// <summary>
        /// No dialog is shown: the given directory comes back if it exists, otherwise an empty
        /// string, already completed.
        /// </summary>
        public Task<string> GetFileOrDirectoryAsync(string _Dir)
        {
            return Task.FromResult(Directory.Exists(_Dir) ? _Dir : string.Empty);
        }
    }
}
