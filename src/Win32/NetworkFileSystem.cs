/*
 * Connects and disconnects Windows network drives through the mpr library functions
 * WNetAddConnection3 and WNetCancelConnection2. Map fills a NetworkResource describing a disk
 * resource and passes it with the credentials, and Unmap cancels a connection by name. Both turn
 * any nonzero return code into a Win32Exception carrying that code, so callers see failures as
 * exceptions instead of status values. UnsafeNativeMethods holds the P/Invoke declarations, plus
 * enums and a structure that mirror the native definitions.
 */
using System;
using System.Runtime.InteropServices;

namespace ScanFile.Win32
{
    class NetworkFileSystem
    {
        static public void Map(String localName, String remoteName, String userName, String password)
        {
            // Only type, local name and remote name are set. Scope, display type and usage stay 0,
            // and comment and provider stay null, so Windows picks the network provider.
            UnsafeNativeMethods.NetworkResource item = new UnsafeNativeMethods.NetworkResource();
            item.dwType = UnsafeNativeMethods.NetworkResourceType.Disk;
            item.lpLocalName = localName;
            item.lpRemoteName = remoteName;
            // With no flags the connection is not saved to the user profile, so it is not restored
            // at the next logon.
            const UnsafeNativeMethods.ConnectFlags userFlags = UnsafeNativeMethods.ConnectFlags.None;
            // IntPtr.Zero gives no owner window. The password comes before the user name,
            // following the native parameter order.
            int result = UnsafeNativeMethods.WNetAddConnection3(
                IntPtr.Zero, item, password, userName, userFlags);
            if (result != 0)
            {
                throw new System.ComponentModel.Win32Exception(result);
            }
        }

        static public void Unmap(String name, bool force)
        {
            UnsafeNativeMethods.ConnectFlags flags = UnsafeNativeMethods.ConnectFlags.None;
            // name may be a mapped local device or a remote name. With force true, the connection
            // is dropped even if files are open on it.
            int result = UnsafeNativeMethods.WNetCancelConnection2(name, flags, force);
            if (result != 0)
            {
                throw new System.ComponentModel.Win32Exception(result);
            }
        }
    } // NetworkFileSystem

    internal class UnsafeNativeMethods
    {
        /// <summary>
        /// The values match the native CONNECT_* bits and can be combined with |.
        /// </summary>
        public enum ConnectFlags
        {
            None = 0x00000000,
            UpdateProfile = 0x00000001,
            UpdateRecent = 0x00000002,
            Temporary = 0x00000004,
            Interactive = 0x00000008,
            Prompt = 0x00000010,
            NeedDrive = 0x00000020,
            RefCount = 0x00000040,
            Redirect = 0x00000080,
            LocalDrive = 0x00000100,
            CurrentMedia = 0x00000200,
            Deferred = 0x00000400,
            CommandLine = 0x00000800,
            SaveCredentials = 0x00001000,
            ResetCredentials = 0x00002000,
        }
 
        /// <summary>
        /// No CharSet is given, so strings are marshaled as ANSI and the runtime binds to the ANSI
        /// entry point.
        /// </summary>
        [DllImport("mpr")]
        public static extern int WNetCancelConnection2(
            string lpName,
            ConnectFlags dwFlags,
            bool fForce);

        /// <summary>
        /// Numbering starts at 1, so the 0 that Map leaves in dwScope is none of these members.
        /// </summary>
        public enum NetworkResourceScope
        {
            Connected = 1,
            GlobalNet,
            Remembered,
        }

        public enum NetworkResourceType
        {
            Any = 0,
            Disk,
            Print,
        }

        [Flags]
        public enum NetworkResourceUsage
        {
            Connectable = 0x00000001,
            Container = 0x00000002,
            NoLocalDevice = 0x00000004,
            Sibling = 0x00000008,
            Attached = 0x00000010,
            All = (Connectable | Container | NoLocalDevice | Sibling | Attached),
        }

        public enum NetworkResourceDisplayType
        {
            Generic = 0x0,
            Domain = 0x01,
            Server = 0x02,
            Share = 0x03,
            File = 0x04,
            Group = 0x05,
        }

        // Used by function P/Invoke WNetAddConnection
        [StructLayout(LayoutKind.Sequential)]
        public class NetworkResource
        {
            /// <summary>
            /// Scope of the enumeration
            /// </summary>
            public NetworkResourceScope dwScope;
            /// <summary>
            /// Type of resource
            /// </summary>
            public NetworkResourceType dwType;
            /// <summary>
            /// Options for visual appearance
            /// </summary>
            public NetworkResourceDisplayType dwDisplayType;
            /// <summary>
            /// Resource usage - defines whether the resource is 
            /// a container or can be connected
            /// </summary>
            public NetworkResourceUsage dwUsage;
            /// <summary>
            /// local mapped name of the resource - D: F: etc.
            /// </summary>
            public string lpLocalName;
            /// <summary>
            /// network name of the resource -
            /// \\127.0.0.1\c etc.
            /// </summary>
            public string lpRemoteName;
            /// <summary>
            /// comment - not really used for anything by the OS
            /// </summary>
            public string lpComment;
            /// <summary>
            /// provider
            /// </summary>
            public string lpProvider;
        }

        /// <summary>
        /// NetworkResource is passed as a pointer to a sequentially laid-out structure, so its
        /// field order must match the native NETRESOURCE and must not be rearranged.
        /// </summary>
        [DllImport("mpr",
          CallingConvention = CallingConvention.Winapi)]
        public static extern int WNetAddConnection3(
          IntPtr hwndOwner,
          [MarshalAs(UnmanagedType.LPStruct)] NetworkResource lpNetResource,
          string lpPassword,
          string lpUserName,
          UnsafeNativeMethods.ConnectFlags dwFlags);
    }
}
