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

        private Context _Context = null;
        private FileSelectionMode _SelectionMode;

        public SimpleFileDialog(Context _ParentContext, FileSelectionMode _Mode)
        {
            _Context = _ParentContext;
            _SelectionMode = _Mode;
        }

        public Task<string> GetFileOrDirectoryAsync(string _Dir)
        {
            return Task.FromResult(Directory.Exists(_Dir) ? _Dir : string.Empty);
        }
    }
}
