/*
 * Waits up to 150 seconds, with its console window hidden, for a marker file to appear beside the
 * executable, checking every 100 ms. Any leftover marker is deleted first, so only a newly created
 * one ends the wait, and the marker is removed again before exit.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

#pragma warning disable CS8602

namespace iswaiter
{
    class Program
    {
        #region   ***   HIDE CONSOLE WINDOW   ***

        private const int SW_HIDE = 0;
        private const int SW_SHOW = 5;

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetConsoleWindow();

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        #endregion

        private static string waiterFileName = "fZuiRt5u7";

        static void Main(string[] args)
        {
            Environment.ExitCode = 0;

            ShowWindow(GetConsoleWindow(), SW_HIDE);

            var runDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Appending the separator keeps the directory and file name from running together.
            if (!runDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                runDir += Path.DirectorySeparatorChar;

            waiterFileName = runDir + waiterFileName;

            if (File.Exists(waiterFileName))
                File.Delete(waiterFileName);

            var StartTime = DateTime.Now;
            var StopTime = StartTime.AddSeconds(150);

            // The exit code stays 0 whether the marker arrived or time ran out.
            while (DateTime.Now <= StopTime)
            {
                if (File.Exists(waiterFileName))
                {
                    File.Delete(waiterFileName);
                    break;
                }
                else
                    System.Threading.Thread.Sleep(100);
            }

            // Removes a marker created after the final check near the deadline.
            if (File.Exists(waiterFileName))
                File.Delete(waiterFileName);

            Console.WriteLine("Bye...");
        }
    }
}
