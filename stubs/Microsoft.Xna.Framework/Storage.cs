// Stand-in for the XNA Framework 3.1 (Microsoft.Xna.Framework.Storage): a storage device is a folder, sized by
// the filesystem that holds it; a container is a subfolder named after the title.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        readonly string root;

        internal StorageDevice(string root)
        {
            this.root = root;
        }

        public long TotalSpace { get { return Drive().TotalSize; } }
        public long FreeSpace { get { return Drive().AvailableFreeSpace; } }
        public bool IsConnected { get { return Directory.Exists(root); } }

        public StorageContainer OpenContainer(string titleName)
        {
            string path = Path.Combine(root, titleName);
            Directory.CreateDirectory(path);
            return new StorageContainer(path);
        }

        /// <summary>
        /// The mount whose root is the longest prefix of the folder's full path.
        /// </summary>
        DriveInfo Drive()
        {
            char separator = Path.DirectorySeparatorChar;
            string path = root.TrimEnd(separator) + separator;
            DriveInfo best = null;
            int bestLength = -1;
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                string mount = drive.RootDirectory.FullName.TrimEnd(separator) + separator;
                if (mount.Length > bestLength && path.StartsWith(mount, StringComparison.Ordinal))
                {
                    best = drive;
                    bestLength = mount.Length;
                }
            }
            return best;
        }
    }

    public class StorageContainer : IDisposable
    {
        internal StorageContainer(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }

        public void Dispose()
        {
        }
    }
}
