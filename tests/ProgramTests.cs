/*
 * Runs the built program as a child process in a temporary folder and checks which of ten shell
 * scripts it starts, and when. The constructor mirrors the registry layout under the folder, one
 * file per value, and points app0 to app9 at scripts that each append their index to a shared log.
 * Each test overrides values, runs the program to completion, then polls the log. Dispose removes
 * the whole folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace Delay_Automatic_execution.Tests
{
    /// <summary>
    /// Unix-only, because the scripts run through sh and need a Unix file mode.
    /// </summary>
    [System.Runtime.Versioning.UnsupportedOSPlatform("windows")]
    public class ProgramTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly string key;
        readonly string log;

        public ProgramTests()
        {
            // Relative to the working directory that Run sets, this matches the path the registry
            // reads for keys under HKEY_LOCAL_MACHINE\DelayAutoExe.
            key = Path.Combine(folder, "registry", "HKEY_LOCAL_MACHINE", "DelayAutoExe");
            log = Path.Combine(folder, "log");
            Directory.CreateDirectory(key);
            for (int i = 0; i < 10; i++)
            {
                string script = Path.Combine(folder, "app" + i + ".sh");
                File.WriteAllText(script, "#!/bin/sh\necho " + i + " >> '" + log + "'\n");
                // Without the execute bit the program could not start the script directly.
                File.SetUnixFileMode(script, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
                SetValue("app" + i, script);
            }
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        void SetValue(string name, string value)
        {
            File.WriteAllText(Path.Combine(key, name), value);
        }

        int Run()
        {
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Delay_Automatic_execution.dll"));
            start.WorkingDirectory = folder;
            using (Process process = Process.Start(start))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        // Waits, a few seconds at most, until the log holds count lines.
        string[] Ran(int count)
        {
            // 50 tries of 100 ms allow about five seconds.
            for (int tries = 0; tries < 50; tries++)
            {
                if (File.Exists(log) && File.ReadAllLines(log).Length >= count)
                {
                    break;
                }
                Thread.Sleep(100);
            }
            return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
        }

        [Fact]
        public void StartsAllTenInOrderAfterTheirDelays()
        {
            SetValue("DelayTime6", "1");
            var clock = Stopwatch.StartNew();

            Assert.Equal(0, Run());

            Assert.True(clock.Elapsed >= TimeSpan.FromSeconds(1));
            string[] ran = Ran(10);
            Assert.Equal(10, ran.Length);
            // The comparisons check grouping, not order within each group: all of 0 to 4 come
            // before any of 5 to 9.
            Assert.Equal(new[] { "0", "1", "2", "3", "4" }, ran.Take(5).OrderBy(n => n));
            Assert.Equal(new[] { "5", "6", "7", "8", "9" }, ran.Skip(5).OrderBy(n => n));
        }

        [Fact]
        public void EmptyProgramPathEndsTheSequence()
        {
            SetValue("app3", "");

            Assert.Equal(0, Run());

            Assert.Equal(new[] { "0", "1", "2" }, Ran(3).OrderBy(n => n));
        }

        [Fact]
        public void DelayAboveIntMaxEndsBeforeAnyProgram()
        {
            // This is uint.MaxValue, which parses as a DWORD but is above int.MaxValue.
            SetValue("DelayTime5", "4294967295");

            Assert.NotEqual(0, Run());

            Assert.False(File.Exists(log));
        }
    }
}
