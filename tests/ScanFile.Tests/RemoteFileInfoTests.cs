/*
 * Checks that RemoteFileInfo records the exception from a file that does not exist instead of
 * throwing. It also checks that a path outside the given root comes back unchanged as
 * FullPathWithoutDrive.
 */
using System;
using System.IO;
using Xunit;

namespace ScanFile.Tests
{
    public class RemoteFileInfoTests
    {
        [Fact]
        public void RecordsErrorsAndKeepsNamesOutsideTheRoot()
        {
            RemoteDiskInfo disk = new RemoteDiskInfo(new RemoteComputerInfo("srv", "admin", "secret"), "C:");
            string vanished = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

            RemoteFileInfo file = new RemoteFileInfo(disk, new FileInfo(vanished), Path.GetTempPath());
            Assert.NotEmpty(file.Errors);
            Assert.IsType<FileNotFoundException>(file.Errors[0]);

            // The root is the file's own path plus "x", so the path does not start with it.
            RemoteFileInfo outside = new RemoteFileInfo(disk, new FileInfo(vanished), vanished + "x");
            Assert.Equal(vanished, outside.FullPathWithoutDrive);
        }
    }
}
