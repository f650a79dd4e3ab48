/*
 * Takes a one-time snapshot of a file or directory reached through a RemoteDiskInfo: its path
 * relative to the disk root, its kind, its timestamps and, for files, length, attributes and an
 * MD5 hash of the contents. Every value is read in the constructor and kept in readonly fields, so
 * later changes on disk are not seen. Each read has its own try block, so a failure leaves that
 * value at its default and adds the exception to Errors while the other reads still run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ScanFile
{
    public class RemoteFileInfo
    {
        private readonly RemoteDiskInfo _Disk;
        private readonly bool _IsDirectory;
        private readonly string _PathWithoutDrive;
        private readonly DateTime _CreationTimeUtc;
        private readonly DateTime _LastWriteTimeUtc;
        private readonly long _Length;
        private readonly int _Attributes;
        private readonly byte[] _MD5HashBuffer;

        internal static readonly RemoteFileInfo[] EmptyArray = new RemoteFileInfo[0];
        /// <summary>
        /// Errors returns this when nothing failed, so objects without errors never allocate a
        /// list.
        /// </summary>
        private static readonly Exception[] _EmptyErrors = new Exception[0];
        /// <summary>
        /// Created by the first AddError call and stays null while every read succeeds.
        /// </summary>
        private List<Exception> _Errors;

        internal RemoteFileInfo(RemoteDiskInfo disk, FileSystemInfo file, string root)
        {
            _Disk = disk;

            string fileFullName;
            try
            {
                fileFullName = file.FullName;
                // The root prefix is removed case-insensitively, so root "X:\" and full name
                // "X:\dir\a.txt" give "dir\a.txt". A name that does not start with root is not
                // shortened and Logging.Fail is called. A null or empty root keeps the whole name.
                if (!string.IsNullOrEmpty(root))
                {
                    if (!fileFullName.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                        Logging.Fail("Wrong disk?");
                    else
                        fileFullName = fileFullName.Substring(root.Length);
                }

                _PathWithoutDrive = fileFullName;
            }
            catch (Exception Err)
            {
                // If reading FullName throws, _PathWithoutDrive stays null.
                AddError(Err);
            }
            
            // Objects that are neither FileInfo nor DirectoryInfo get a NotSupportedException
            // recorded and count as non-directories.
            FileInfo fileAsFile = file as FileInfo;
            if (fileAsFile != null)
                _IsDirectory = false;
            else if (file is DirectoryInfo)
                _IsDirectory = true;
            else
                this.AddError(new NotSupportedException());
        
            try
            {
                _CreationTimeUtc = file.CreationTimeUtc;
                _LastWriteTimeUtc = file.LastWriteTimeUtc;
            }
            catch (Exception Err)
            {
                AddError(Err);
            }

            // Length, attributes and hash are read only for files, so for directories they stay 0,
            // 0 and null.
            if (fileAsFile != null)
            {
                try
                {
                    _Length = fileAsFile.Length;
                    _Attributes = (int)fileAsFile.Attributes;
                }
                catch (Exception Err)
                {
                    AddError(Err);
                }

                try
                {
                    // Reads the whole file to hash it. If the file cannot be opened, the hash
                    // stays null and the error is recorded.
                    using (MD5 md5 = MD5.Create())
                    using (FileStream stream = fileAsFile.OpenRead())
                        _MD5HashBuffer = md5.ComputeHash(stream);
                }
                catch (Exception Err)
                {
                    AddError(Err);
                }

            }
        }

        public RemoteComputerInfo Computer
        {
            get { return Disk.Computer; }
        }

        public RemoteDiskInfo Disk
        {
            get { return _Disk; }
        }

        public bool IsDirectory
        {
            get { return _IsDirectory; }
        }

        /// <summary>Path relative to the disk's root</summary>
        public string FullPathWithoutDrive
        {
            get { return _PathWithoutDrive; }
        }

        /// <summary>Full path, including the disk's local path</summary>
        public string FullPath
        {
            // Plain concatenation with no separator added, so the separator has to come from
            // LocalPath or from the stripped path.
            get { return Disk.LocalPath + FullPathWithoutDrive; }
        }

        public string Extension
        {
            get { return Path.GetExtension(_PathWithoutDrive); }
        }

        public DateTime CreationTimeUtc
        {
            get { return _CreationTimeUtc; }
        }

        public DateTime LastWriteTimeUtc
        {
            get { return _LastWriteTimeUtc; }
        }

        public long Length
        {
            get { return _Length; }
        }

        public int Attributes
        {
            get { return _Attributes; }
        }

        public byte[] MD5HashBuffer
        {
            get { return _MD5HashBuffer; }
        }

        public string MD5HashText
        {
            get
            {
                byte[] buffer = _MD5HashBuffer;
                if (buffer == null)
                    return null;

                // Each byte becomes two uppercase hex digits, so a 16-byte MD5 gives 32
                // characters: bytes 0x0A, 0xFF give "0AFF".
                StringBuilder sb = new StringBuilder(buffer.Length * 2);
                foreach (byte Byte in buffer)
                    sb.Append(Byte.ToString("X2"));
                return sb.ToString();
            }
        }

        public IList<Exception> Errors
        {
            get
            {
                if (_Errors != null)
                    return _Errors;
                return _EmptyErrors;
            }
        }

        private void AddError(Exception err)
        {
            if (_Errors == null)
                _Errors = new List<Exception>();

            _Errors.Add(err);
        }
    }
}
