using System.IO;
using Android.Webkit;

namespace common
{
    public class CommonLibrary
    {
        public CommonLibrary()
        {

        }

        /// <summary>
        /// Expects a bare extension such as "pdf"; Android returns null when it has no MIME type
        /// for it.
        /// </summary>
        public string GetMimeTypeFromFileType(string inType)
        {
            MimeTypeMap tMimeTypeMap = MimeTypeMap.Singleton;
            return tMimeTypeMap.GetMimeTypeFromExtension(inType);
        }

        /// <summary>
        /// Does nothing when no file exists at the given path.
        /// </summary>
        public void DeleteFile(string inFilePath)
        {
            string filepath = Path.Combine(inFilePath);  // Gets the Filepath
            Java.IO.File file = new Java.IO.File(filepath);   // Gets the File
            if (file.Exists())                  // Checks whether the file exists on the given path
            {
                file.SetWritable(true);
                file.Delete();          // Deletes the file
                file.Dispose();       // Disposes the file
            }
        }
    }
}
