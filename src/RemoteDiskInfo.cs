using System;
using System.Collections.Generic;
using System.IO;
using ScanFile.Properties;
using ScanFile.Win32;

namespace ScanFile
{
    /// <summary>
    /// One disk of a remote computer, reached through the hidden share that the ShareName setting
    /// names by the drive letter.
    /// </summary>
    public class RemoteDiskInfo
    {
        private readonly RemoteComputerInfo _Computer;
        private readonly string _LocalPath;

        /// <summary>The local path is the drive as the remote computer names it, e.g. "C:".</summary>
        public RemoteDiskInfo(RemoteComputerInfo computer, string localPath)
        {
            _Computer = computer;
            _LocalPath = localPath;
        }

        public RemoteComputerInfo Computer
        {
            get { return _Computer; }
        }

        public string LocalPath
        {
            get { return _LocalPath; }
        }

        /// <summary>"C:" on computer srv gives \\srv\LV_C$</summary>
        public string SharePath
        {
            get
            {
                string shareName = string.Format(Settings.Default.ShareName, LocalPath.TrimEnd(':'));
                return @"\\" + Computer.Name + @"\" + shareName;
            }
        }

        /// <summary>
        /// Connects the share, takes a snapshot of every file and folder below it, and disconnects
        /// again. A share that can't be connected throws a Win32Exception.
        /// </summary>
        public RemoteFileInfo[] Scan()
        {
            string sharePath = SharePath;
            NetworkFileSystem.Map(null, sharePath, Computer.UserName, Computer.Password);
            try
            {
                DirectoryInfo rootDirectory = new DirectoryInfo(sharePath);
                string root = rootDirectory.FullName;
                List<RemoteFileInfo> files = new List<RemoteFileInfo>();
                foreach (FileSystemInfo file in rootDirectory.EnumerateFileSystemInfos("*", SearchOption.AllDirectories))
                    files.Add(new RemoteFileInfo(this, file, root));

                if (files.Count == 0)
                    return RemoteFileInfo.EmptyArray;
                return files.ToArray();
            }
            finally
            {
                NetworkFileSystem.Unmap(sharePath, true);
            }
        }
    }
}
