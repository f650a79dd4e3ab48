/*
 * Holds a computer name and a user name and password, fixed at construction; RemoteDiskInfo builds
 * share paths from the name and passes the credentials to NetworkFileSystem.Map before each scan.
 */
using System;

namespace ScanFile
{
    /// <summary>
    /// A remote computer, with the credentials that connections to its shares use.
    /// </summary>
    public class RemoteComputerInfo
    {
        private readonly string _Name;
        private readonly string _UserName;
        private readonly string _Password;

        /// <summary>
        /// Values are stored as given, with no check for null or empty.
        /// </summary>
        public RemoteComputerInfo(string name, string userName, string password)
        {
            _Name = name;
            _UserName = userName;
            _Password = password;
        }

        public string Name
        {
            get { return _Name; }
        }

        public string UserName
        {
            get { return _UserName; }
        }

        public string Password
        {
            get { return _Password; }
        }
    }
}
