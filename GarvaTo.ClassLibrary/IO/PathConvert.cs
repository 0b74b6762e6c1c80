using System.IO;

namespace GarvaTo.ClassLibrary.IO
{
    /// <summary>
    /// Splits logged paths into the parts MonitorChangeLog stores. A null path, the old path of a
    /// change that is not a rename, gives null.
    /// </summary>
    public class PathConvert
    {
        /// <summary>
        /// The folder that holds the path, with '/' as the separator.
        /// </summary>
        public string GetParentFolderVirtual(string path)
        {
            if (path == null) return null;
            return Path.GetDirectoryName(path).Replace('\\', '/');
        }

        public string GetFileName(string path)
        {
            if (path == null) return null;
            return Path.GetFileName(path);
        }
    }
}
