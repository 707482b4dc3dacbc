/*
 * Tests the built waiter program as a child process through its signal file: a file already there
 * at start is removed without ending the wait, a later file ends it with "Bye..." and exit code 0,
 * and with no file it exits after at least 150 seconds.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace iswaiter.Tests
{
    // Runs the built program as its own process; both tests share its signal file, so they stay in one class.
    public class ProgramTests
    {
        private static readonly string signalFile = Path.Combine(AppContext.BaseDirectory, "fZuiRt5u7");

        private static Process StartWaiter()
        {
            // Runs from the test output directory so the program sees the same signal file; stdout
            // is redirected to check its farewell.
            var info = new ProcessStartInfo("dotnet", "iswaiter.dll")
            {
                WorkingDirectory = AppContext.BaseDirectory,
                RedirectStandardOutput = true
            };
            return Process.Start(info)!;
        }

        [Fact]
        public void SignalEndsWaitButLeftoverDoesNot()
        {
            File.WriteAllText(signalFile, "");
            using var waiter = StartWaiter();

            var stop = DateTime.Now.AddSeconds(30);
            // Polls every 50 ms, up to 30 seconds, for the program to delete the leftover file.
            while (File.Exists(signalFile) && DateTime.Now < stop)
                System.Threading.Thread.Sleep(50);
            Assert.False(File.Exists(signalFile));
            // Still running after one second shows the leftover did not end the wait.
            Assert.False(waiter.WaitForExit(1000));

            File.WriteAllText(signalFile, "");
            Assert.True(waiter.WaitForExit(10000));
            Assert.Equal("Bye...", waiter.StandardOutput.ReadToEnd().Trim());
            Assert.Equal(0, waiter.ExitCode);
            Assert.False(File.Exists(signalFile));
        }

        [Fact]
        public void NoSignalEndsAfter150Seconds()
        {
            File.Delete(signalFile);
            var start = DateTime.Now;
            using var waiter = StartWaiter();

            // Allows 50 seconds of margin over the expected 150.
            Assert.True(waiter.WaitForExit(200000));
            Assert.True((DateTime.Now - start).TotalSeconds >= 150);
            Assert.Equal("Bye...", waiter.StandardOutput.ReadToEnd().Trim());
            Assert.Equal(0, waiter.ExitCode);
        }
    }
}
