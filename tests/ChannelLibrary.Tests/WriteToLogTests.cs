/*
 * WriteToLog.WriteError must append to err.log in the current working directory. The log keeps the
 * earlier content and adds the class, function, file name and exception message.
 */
using System;
using System.IO;
using ChannelLibrary;
using Xunit;

namespace ChannelLibrary.Tests
{
    public class WriteToLogTests
    {
        [Fact]
        public void WriteErrorAppendsToErrLogInTheWorkingDirectory()
        {
            string before = Directory.GetCurrentDirectory();
            // The working directory moves to a fresh, uniquely named temporary directory, because
            // the log path is relative to it.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            try
            {
                Directory.SetCurrentDirectory(dir);
                // A prewritten entry shows that the call appends rather than overwrites.
                File.WriteAllText("err.log", "earlier entry" + Environment.NewLine);

                Assert.True(WriteToLog.WriteError("XMLParse", "ParseXML", "channels.dat", new Exception("corrupted file")));

                string log = File.ReadAllText(Path.Combine(dir, "err.log"));
                Assert.StartsWith("earlier entry", log);
                Assert.Contains("Error in XMLParse, function : ParseXML", log);
                Assert.Contains("channels.dat", log);
                Assert.Contains("corrupted file", log);
            }
            finally
            {
                // The working directory is process-wide, so it is restored before the directory it
                // points into is deleted.
                Directory.SetCurrentDirectory(before);
                Directory.Delete(dir, true);
            }
        }
    }
}
