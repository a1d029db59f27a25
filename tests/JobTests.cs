/*
 * Drives the form's buttons against the laid-out server and checks the files, the config, the
 * service status and the message texts each click leaves behind. Every test shows the form first,
 * which loads it, then clicks through Click, which answers each message box with Yes unless told
 * otherwise. UseTheLibraryOfTheUpdate first puts the 64-bit library in place, as after Fix DDP 64.
 * Names built with backslashes are single entries of the working directory on Linux, while a
 * forward slash still separates folders.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;
using Xunit;

namespace BradaVex.Tests
{
    public class JobTests : OnStandInServer
    {
        /// <summary>
        /// A status entry that mentions a 32-bit system; appended at the end of the status file, it
        /// becomes the last mention, which RuleTests shows decides the service bitness.
        /// </summary>
        private const string Later32BitEntry = "Tue Aug 04 08:00:00 2026\n - User# 00001  Windows 32bit Operating System\n";
        private const string Repaired = "All Java references have been repaired.  It is now safe to go back into the system.";

        /// <summary>
        /// The dated suffix, in the yyyyMMdd-HHmmss form built at 306, begins with the year's
        /// leading 2, and Path.GetFileName leaves backslashes in place on Linux, so a whole name
        /// such as JavaFolder matches its kept copies.
        /// </summary>
        private static string[] KeptUnderADatedName(string name)
        {
            return Directory.GetFileSystemEntries(".").Select(Path.GetFileName).Where(entry => entry.StartsWith(name + "2")).ToArray();
        }

        /// <summary>
        /// The laid-out server holds a 32-bit library and an installer, so the click leaves the
        /// library 64-bit, enables btnGo and disables the fix button.
        /// </summary>
        [Fact]
        public void FixDdp64RunsTheInstallerAndEnablesTheJavaRepair()
        {
            Show();
            Click("btnFixDDP64");
            Assert.Equal("64-BIT", Label("lblDDPArchitechture"));
            Assert.True(Field<Button>("btnGo").Enabled);
            Assert.False(Field<Button>("btnFixDDP64").Enabled);
        }

        [Fact]
        public void FixDdp64WithoutAnInstallerRunsNothing()
        {
            // The forward slash splits this into a folder and a file whose own name holds a
            // backslash, the installer the form looks for; with it gone, the click reports it
            // missing.
            File.Delete("Dentrix\\Common\\Installs\\/Dentrix G5.2\\DTXG5_2.exe");
            Show();
            Click("btnFixDDP64");
            Assert.StartsWith("Unable to detect the instal package.", Messages.Last());
            // The library's description still reads 32, so no installer ran.
            Assert.Equal("DPDBAccess (32)", FileVersionInfo.GetVersionInfo(Library).FileDescription);
        }

        [Fact]
        public void ReplaceJavaFoldersPutsThePackageIntoTheServer()
        {
            UseTheLibraryOfTheUpdate();
            Show();
            // Answered Yes, btnGo unpacks the package into java\jre7, replaces the runtime folders
            // and points the config at them.
            Click("btnGo");
            Assert.True(Directory.Exists("java\\jre7"));
            // The config names a \Java\ path, so the runtime folders go under Java\.
            Assert.True(File.Exists(JavaFolder + "\\jre7/release"));
            Assert.True(Directory.Exists(JavaFolder + "\\jdk1.7.0_17/bin"));
            // The previous Java folder survives under exactly one dated name, still holding its
            // release file.
            Assert.True(File.Exists(KeptUnderADatedName(JavaFolder).Single() + "/release"));
            Assert.Contains("\\Java\\jre7\\bin\\server\\", File.ReadAllText(Config));
            // The service is Running once the work is done.
            Assert.Equal(ServiceControllerStatus.Running, Field<ServiceController>("_dtxAceService").Status);
            Assert.Equal(Repaired, Messages.Last());
        }

        [Fact]
        public void ReplaceJavaFoldersRenamesTheFoldersThatTheConfigNamesOutsideAJavaFolder()
        {
            const string Jre7 = "DENTRIX\\Server Files\\Faircom_bin\\jre7";
            UseTheLibraryOfTheUpdate();
            // Dropping every \Java\ from the config makes it name jre7 directly in Faircom_bin,
            // where an old jre7 is planted.
            File.WriteAllText(Config, File.ReadAllText(Config).Replace("\\Java\\", "\\"));
            Directory.CreateDirectory(Jre7);
            File.WriteAllText(Jre7 + "/release", "old");
            Show();
            Click("btnGo");
            // The named jre7 now holds the new content, its old release file lives on under one
            // dated name, and the Java folder is still filled.
            Assert.Equal("jre7\n", File.ReadAllText(Jre7 + "/release"));
            Assert.Equal("old", File.ReadAllText(KeptUnderADatedName(Jre7).Single() + "/release"));
            Assert.True(File.Exists(JavaFolder + "/release"));
            Assert.Equal(ServiceControllerStatus.Running, Field<ServiceController>("_dtxAceService").Status);
            Assert.Equal(Repaired, Messages.Last());
        }

        [Fact]
        public void ReplaceJavaFoldersStopsWhenTheJavaFolderCannotBeRenamed()
        {
            UseTheLibraryOfTheUpdate();
            // Each dated name of the next minute is taken already.
            for (int second = 0; second < 60; second++)
            {
                // Starting at the current second, this takes the dated name of each of the next 60
                // seconds; run at 10:00:05, the suffixes ending 100005 through 100104 exist, so a
                // rename within that minute fails.
                Directory.CreateDirectory(JavaFolder + DateTime.Now.AddSeconds(second).ToString("yyyyMMdd-HHmmss"));
            }
            Show();
            Click("btnGo");
            // The failure shows as an Error message, nothing is copied in, the service is Running
            // again and the form closes.
            Assert.StartsWith("Error: ", Messages.Last());
            Assert.False(Directory.Exists(JavaFolder + "\\jre7"));
            Assert.Equal(ServiceControllerStatus.Running, Field<ServiceController>("_dtxAceService").Status);
            Assert.True(Form.IsDisposed);
        }

        [Fact]
        public void ReplaceJavaFoldersChangesNothingWhenRefusedOrWithoutThePackage()
        {
            UseTheLibraryOfTheUpdate();
            var config = File.ReadAllText(Config);
            Show();
            // The first btnGo is refused with No; then, with the package file deleted, a second
            // btnGo answered Yes stops at asking for it.
            Click("btnGo", DialogResult.No);
            File.Delete("Java64.exe");
            Click("btnGo");
            Assert.Equal("Please send over the Java64.exe file.", Messages.Last());
            // Neither run unpacked, renamed or rewrote anything.
            Assert.False(Directory.Exists("java\\jre7"));
            Assert.Empty(KeptUnderADatedName(JavaFolder));
            Assert.Equal(config, File.ReadAllText(Config));
        }

        [Fact]
        public void ReplaceJavaFoldersRefusesAServiceThatDoesNotFitTheVersion()
        {
            File.AppendAllText(Status, Later32BitEntry);
            Show();
            Click("btnGo");
            Assert.StartsWith("The Dentrix version installed (15.1.312.1) should be running a 64-bit version.", Messages.Last());

            // A version that cannot be 64-bit, a 64-bit service and the 64-bit library; pbRefresh
            // reads the registry and the status file again, so the second refusal names the new
            // version and nothing is unpacked.
            InstalledVersion("15.1.300.0");
            File.AppendAllText(Status, "Wed Aug 05 08:00:00 2026\n - User# 00001  Windows 64bit Operating System\n");
            UseTheLibraryOfTheUpdate();
            Click("pbRefresh");
            Click("btnGo");
            Assert.StartsWith("The Dentrix version installed (15.1.300.0) doesn't have a compatible 64-bit version.", Messages.Last());
            Assert.False(Directory.Exists("java\\jre7"));
        }

        [Fact]
        public void FixConfigPathsRewritesTheConfigOnce()
        {
            var config = File.ReadAllText(Config);
            Show();
            // Drops the prompt that showing left, so the list holds only this click's messages.
            Messages.Clear();
            Click("btnFixConfig");
            // The JVM paths are rewritten to the 64-bit folders under Java, and BROADCAST_DATA
            // takes the machine name in upper case.
            Assert.Equal(new[]
                         {
                             "; Server configuration",
                             "SETENV JVM_LIB=..\\Server Files\\Faircom_bin\\Java\\jre7\\bin\\server\\jvm.dll",
                             "SETENV JVM_CLASSPATH=..\\Server Files\\Faircom_bin\\Java\\jdk1.7.0_17\\lib\\tools.jar",
                             "BROADCAST_DATA          " + Environment.MachineName.ToUpper(),
                             "",
                             "",
                             "CTSTATUS_SIZE           -10485760"
                         }, File.ReadAllLines(Config));
            // The config from before the rewrite is kept under one dated name.
            Assert.Equal(config, File.ReadAllText(KeptUnderADatedName(Config).Single()));
            Assert.Equal(ServiceControllerStatus.Running, Field<ServiceController>("_dtxAceService").Status);
            Assert.Equal(new[] {"Config File has been updated.", "Please click the Fix DDP 64 button."}, Messages);

            // A second click finds the config correct, leaves it unchanged and makes no second
            // backup; Messages[2] is its message, after the first click's two.
            var rewritten = File.ReadAllText(Config);
            Click("btnFixConfig");
            Assert.Equal("The config File has been validated and is correct.", Messages[2]);
            Assert.Equal(rewritten, File.ReadAllText(Config));
            Assert.Single(KeptUnderADatedName(Config));
        }

        [Fact]
        public void FixConfigPathsWithoutAConfigStartsTheServiceAgain()
        {
            // With no config the click fails with an Access Denied message; the service still ends
            // Running and the form closes.
            File.Delete(Config);
            Show();
            Click("btnFixConfig");
            Assert.StartsWith("Access Denied: ", Messages.Last());
            Assert.Equal(ServiceControllerStatus.Running, Field<ServiceController>("_dtxAceService").Status);
            Assert.True(Form.IsDisposed);
        }

        [Fact]
        public void RefreshReadsTheServiceAgain()
        {
            Show();
            // The 32-bit entry is added after showing, so only pbRefresh can bring it into the
            // label.
            File.AppendAllText(Status, Later32BitEntry);
            Click("pbRefresh");
            Assert.Equal("32-BIT", Label("lblServiceArchitecture"));
        }
    }
}
