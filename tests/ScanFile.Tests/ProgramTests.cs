/*
 * Runs Program.Main end to end against a temporary folder holding a share-named tree and captures
 * standard output and error. It then checks the listed rows and the exit code. The constructor
 * builds the tree and switches the working folder. Dispose switches back and deletes the tree, so
 * each test starts from a fresh copy.
 */
using System;
using System.IO;
using Xunit;

namespace ScanFile.Tests
{
    /// <summary>
    /// These tests change the working folder, where the mpr stand-in looks for shares, so they stay
    /// in this one class and never run in parallel.
    /// </summary>
    public class ProgramTests : IDisposable
    {
        private readonly string _OldDirectory;
        private readonly string _WorkDirectory;
        private readonly StringWriter _Out = new StringWriter();
        private readonly StringWriter _Error = new StringWriter();

        public ProgramTests()
        {
            _OldDirectory = Directory.GetCurrentDirectory();
            _WorkDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // The folder is named after the share path that Program builds for computer srv and
            // drive C.
            string share = Path.Combine(_WorkDirectory, @"\\srv\LV_C$");
            Directory.CreateDirectory(Path.Combine(share, "dir"));
            File.WriteAllText(Path.Combine(share, "a.txt"), "hello");
            File.WriteAllText(Path.Combine(share, "dir", "b.txt"), "world!");
            Directory.SetCurrentDirectory(_WorkDirectory);
        }

        public void Dispose()
        {
            // The folder is restored before the delete so the process no longer sits inside the
            // tree being removed.
            Directory.SetCurrentDirectory(_OldDirectory);
            Directory.Delete(_WorkDirectory, true);
        }

        /// <summary>
        /// The console writers are swapped only for the call and restored in finally. This way, a
        /// throwing Main cannot leave later tests writing into this instance's buffers.
        /// </summary>
        private int Run(params string[] args)
        {
            TextWriter oldOut = Console.Out;
            TextWriter oldError = Console.Error;
            Console.SetOut(_Out);
            Console.SetError(_Error);
            try
            {
                return Program.Main(args);
            }
            finally
            {
                Console.SetOut(oldOut);
                Console.SetError(oldError);
            }
        }

        /// <summary>
        /// Returns the columns of the first row whose first column equals path exactly, or null.
        /// Callers index the result directly, so a missing row fails with a NullReferenceException
        /// rather than an assertion.
        /// </summary>
        private string[] Line(string path)
        {
            foreach (string line in _Out.ToString().Split(Environment.NewLine))
            {
                string[] columns = line.Split('\t');
                if (columns[0] == path)
                    return columns;
            }
            return null;
        }

        [Fact]
        public void ListsEveryFileAndFolderOfTheDisk()
        {
            char separator = Path.DirectorySeparatorChar;

            Assert.Equal(0, Run("srv", "admin", "secret", "C"));

            string[] file = Line("C:" + separator + "a.txt");
            // Column 1 is the length: the five characters of "hello" give 5, and "world!" gives 6.
            Assert.Equal("5", file[1]);
            Assert.Equal("5D41402ABC4B2A76B9719D911017C592", file[5]);
            Assert.Equal("6", Line("C:" + separator + "dir" + separator + "b.txt")[1]);
            string[] folder = Line("C:" + separator + "dir");
            // A folder row shows length 0 and an empty hash column.
            Assert.Equal("0", folder[1]);
            Assert.Equal("", folder[5]);
            // There are exactly three rows, for a.txt, dir and dir/b.txt, so the share root itself
            // is not listed.
            Assert.Equal(3, _Out.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries).Length);
        }

        [Fact]
        public void ReportsAMissingShareAndGoesOn()
        {
            // No LV_D$ tree exists, so drive D fails and the exit code becomes 1. C, listed after
            // D, is still scanned.
            Assert.Equal(1, Run("srv", "admin", "secret", "D", "C"));

            Assert.Contains(@"\\srv\LV_D$", _Error.ToString());
            Assert.NotNull(Line("C:" + Path.DirectorySeparatorChar + "a.txt"));
        }
    }
}
