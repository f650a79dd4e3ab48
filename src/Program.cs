/*
 * Reads a computer name, user, password and one or more drive letters from the command line. For
 * each drive it scans that drive's share through RemoteDiskInfo.Scan and prints one tab-separated
 * row per entry to standard output. Connection errors and per-file errors go to standard error. A
 * share that cannot be connected sets the exit code to 1, but the remaining drives are still
 * scanned.
 */
using System;
using System.ComponentModel;

namespace ScanFile
{
    static class Program
    {
        /// <summary>
        /// Lists every file and folder of the given disks, one tab-separated line each. Exits with 1
        /// when a disk's share could not be connected.
        /// </summary>
        static public int Main(string[] args)
        {
            // Three fixed arguments plus at least one drive letter are needed, so fewer than four
            // are rejected.
            if (args.Length < 4)
            {
                Console.Error.WriteLine("Usage: ScanFile <computer> <user> <password> <disk>...");
                return 1;
            }

            RemoteComputerInfo computer = new RemoteComputerInfo(args[0], args[1], args[2]);
            int exitCode = 0;
            for (int i = 3; i < args.Length; i++)
            {
                // A colon is appended to each letter, so "C" becomes "C:", the drive form
                // RemoteDiskInfo takes.
                RemoteDiskInfo disk = new RemoteDiskInfo(computer, args[i] + ":");
                RemoteFileInfo[] files;
                try
                {
                    files = disk.Scan();
                }
                catch (Win32Exception Err)
                {
                    Console.Error.WriteLine(disk.SharePath + "\t" + Err.Message);
                    exitCode = 1;
                    continue;
                }

                foreach (RemoteFileInfo file in files)
                {
                    // The column order is path, length, creation time, write time, attributes and
                    // hash, and the tests read the columns by these positions.
                    Console.WriteLine(string.Join("\t", file.FullPath, file.Length, file.CreationTimeUtc,
                        file.LastWriteTimeUtc, file.Attributes, file.MD5HashText));
                    foreach (Exception error in file.Errors)
                        Console.Error.WriteLine(file.FullPath + "\t" + error.Message);
                }
            }

            return exitCode;
        }
    }
}
