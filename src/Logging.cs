using System;

namespace ScanFile
{
    static class Logging
    {
        /// <summary>Writes the message to standard error and goes on, unlike Trace.Fail.</summary>
        static public void Fail(string message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
