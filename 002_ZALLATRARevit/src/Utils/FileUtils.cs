using System;
using System.IO;

namespace ZALLATRA.Revit.Utils
{
    public static class FileUtils
    {
        /// <summary>
        /// Deletes the file; a failure goes to onError (ignored when null) instead of the caller.
        /// </summary>
        /// <returns>Whether the file was deleted.</returns>
        public static bool Delete(FileInfo fileInfo, Action<Exception> onError)
        {
            try
            {
                fileInfo.Delete();
                return true;
            }
            catch (Exception exception)
            {
                onError?.Invoke(exception);
                return false;
            }
        }
    }
}
