/*
 * Runs the CP210x custom install action as Windows Installer would, with SOURCEDIR two levels
 * below a temporary root, and checks which copied driver-setup stub, if any, writes its log.
 * Driver copies the stubs from a stubs folder found above the test's base directory into a chosen
 * folder. Commit calls Install and then Commit on the installer. WaitRead polls for the log
 * because it may appear only after Commit returns.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Threading;
using CustomInstallAction;
using Xunit;

namespace MaskFit02.Tests
{
    public class CP210xInstallerTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "cp210x-" + Guid.NewGuid().ToString("N"));

        // Puts the driver setups' stand-ins (stubs/CP210x Driver) into dir; returns their log file.
        private static string Driver(string dir)
        {
            string stubs = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(stubs, "stubs"))) stubs = Path.GetDirectoryName(stubs);
            string from = Path.Combine(stubs, "stubs", "CP210x Driver"), to = Path.Combine(dir, "CP210x Driver");
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
            return Path.Combine(to, "CP210xVCPInstaller.log");
        }

        // Windows Installer's part: SOURCEDIR (a Windows path) two levels below root, Install, then Commit.
        private void Commit()
        {
            Directory.CreateDirectory(Path.Combine(root, "a", "b"));
            using (CP210x_Installer installer = new CP210x_Installer())
            {
                IDictionary state = new Hashtable();
                installer.Context = new InstallContext();
                // Backslashes and a trailing one give a Windows path even where the temp path uses
                // slashes.
                installer.Context.Parameters["SOURCEDIR"] = Path.Combine(root, "a", "b").Replace('/', '\\') + "\\";
                installer.Install(state);
                installer.Commit(state);
            }
        }

        public void Dispose() => Directory.Delete(root, true);

        private static string WaitRead(string log, int ms)
        {
            // Polls every 100 ms, up to 100 times for 10000 ms; with 0 it only takes the one extra
            // pause before reading.
            for (int i = 0; i < ms / 100 && !File.Exists(log); i++) Thread.Sleep(100);
            Thread.Sleep(100);
            return File.Exists(log) ? File.ReadAllText(log) : null;
        }

        [Fact]
        public void CommitStartsTheSetupIsWow64SelectsFromTheShallowestDriverFolder()
        {
            string shallow = Driver(root), deeper = Driver(Path.Combine(root, "a"));
            Commit();
            string bits = Environment.Is64BitOperatingSystem ? "x64" : "x86";
            // Only the stub in root itself, the shallowest folder on SOURCEDIR's path, runs; the
            // one in root/a writes nothing.
            Assert.Equal("CP210xVCPInstaller_" + bits + ".exe ran, arguments: \n", WaitRead(shallow, 10000));
            Assert.Null(WaitRead(deeper, 0));
        }

        [Fact]
        public void CommitStartsNothingWithoutADriverFolderOnThePath()
        {
            // Folder c is beside root/a/b, not above it, so its stub must not run.
            string aside = Driver(Path.Combine(root, "c"));
            Commit();
            Assert.Null(WaitRead(aside, 1000));
        }
    }
}
