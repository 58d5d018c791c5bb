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

        // On Linux a DriveInfo made from any folder reads the filesystem that holds it.
        public long TotalSpace { get { return new DriveInfo(root).TotalSize; } }
        public long FreeSpace { get { return new DriveInfo(root).AvailableFreeSpace; } }
        public bool IsConnected { get { return Directory.Exists(root); } }

        public StorageContainer OpenContainer(string titleName)
        {
            string path = Path.Combine(root, titleName);
            Directory.CreateDirectory(path);
            return new StorageContainer(path);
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
