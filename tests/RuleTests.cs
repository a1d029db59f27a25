/*
 * Calls private rule methods of the form directly through Call and Field, without showing it:
 * which installed versions can be 64-bit, how the status file tells the service's bitness, and how
 * the config is rewritten for a given drive.
 */
using System.IO;
using Xunit;

namespace BradaVex.Tests
{
    public class RuleTests : OnStandInServer
    {
        /// <summary>
        /// The int array reaches the method as its one argument, since int[] does not convert to
        /// params object[] and is wrapped whole.
        /// </summary>
        private bool CanBe64Bit(params int[] version)
        {
            return (bool)Call("DentrixVersionCanBe64Bit", version);
        }

        [Fact]
        public void VersionsFromG5Point1Build312Fix1CanBe64Bit()
        {
            Assert.True(CanBe64Bit(15, 1, 312, 1));
            Assert.False(CanBe64Bit(15, 1, 312, 0));
            Assert.False(CanBe64Bit(15, 1, 300, 0));
            // _DDP2 is still false for the versions checked so far.
            Assert.False(Field<bool>("_DDP2"));
            // 15.1.257.2 can be 64-bit too, and tells btnGo_Click so through _DDP2.
            Assert.True(CanBe64Bit(15, 1, 257, 2));
            Assert.True(Field<bool>("_DDP2"));
            Assert.True(CanBe64Bit(15, 2, 0, 0));
            Assert.True(CanBe64Bit(16, 0, 0, 0));
            Assert.False(CanBe64Bit(14, 9, 999, 9));
        }

        [Fact]
        public void TheLastMentionInTheStatusFileDecidesTheServiceBitness()
        {
            // The last line that mentions a bitness wins, matched regardless of case, and a file
            // with no mention reads as not 64-bit.
            File.WriteAllText(Status, "Windows 32bit Operating System\nWindows 64bit Operating System\n");
            Assert.True((bool)Call("ReadCtStatusFor64Bit"));
            File.WriteAllText(Status, "Windows 64bit Operating System\nWINDOWS 32BIT OPERATING SYSTEM\n");
            Assert.False((bool)Call("ReadCtStatusFor64Bit"));
            File.WriteAllText(Status, "no entry\n");
            Assert.False((bool)Call("ReadCtStatusFor64Bit"));
        }

        [Fact]
        public void TheConfigTakesTheServerDriveAndThe32BitNames()
        {
            // On Windows the form passes the drive root "C:\"; here it is a prefix of the file name.
            File.WriteAllLines("C:\\" + Config, new[]
                                                {
                                                    "; D:\\comment",
                                                    "SETENV JVM_LIB=D:\\Java\\jre7\\bin\\server\\jvm.dll",
                                                    "SETENV JVM_CLASSPATH=d:\\Java\\jdk1.7.0_17\\lib\\tools.jar",
                                                    "CTSTATUS_SIZE           -10485760"
                                                });
            // With false, the method rewrites both JVM paths to the 32-bit folders on the given
            // drive, whatever the old drive letter or its case, leaves the comment line alone and
            // returns true.
            Assert.True((bool)Call("ValidateCtSrvr_cfg", false, "C:\\"));
            Assert.Equal(new[]
                         {
                             "; D:\\comment",
                             "SETENV JVM_LIB=C:\\Java\\jre6\\bin\\client\\jvm.dll",
                             "SETENV JVM_CLASSPATH=C:\\Java\\jdk1_6_0_31\\lib\\tools.jar",
                             "CTSTATUS_SIZE           -10485760"
                         }, File.ReadAllLines("C:\\" + Config));
            // The old and new paths both run through a \Java\ folder, and _javaPathSaysJava ends
            // true.
            Assert.True(Field<bool>("_javaPathSaysJava"));
        }
    }
}
