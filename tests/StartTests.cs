/*
 * Shows the form on the laid-out server under different registry values and checks what loading
 * puts in its labels, which messages it raises and whether it closes itself.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BradaVex.Tests
{
    public class StartTests : OnStandInServer
    {
        [Fact]
        public void ShowingTheFormReadsTheServerAndAsksForTheDdpFix()
        {
            // The default server is 64-bit except for the library, so loading asks only for the
            // DDP fix and leaves btnGo off.
            Show();
            Assert.Equal("15.1.312.1", Label("lblDtxVersionNumber"));
            Assert.Equal("DENTRIX\\COMMON\\", Label("lblCommonPath"));
            Assert.Equal("DENTRIX\\Server Files\\Faircom_bin\\", Label("lblServicesPath"));
            Assert.Equal("64-BIT", Label("lblOSArchitecture"));
            Assert.Equal("64-BIT", Label("lblServiceArchitecture"));
            Assert.Equal("32-BIT", Label("lblDDPArchitechture"));
            Assert.Equal(new[] {"Please click the Fix DDP 64 button."}, Messages);
            Assert.True(Field<Button>("btnFixDDP64").Enabled);
            Assert.False(Field<Button>("btnGo").Enabled);
        }

        [Fact]
        public void AVersionBelowG5ClosesTheForm()
        {
            // Below the supported version, the form reports it missing and disposes itself.
            InstalledVersion("14.0.100.0");
            Show();
            Assert.Equal("Dentrix G5 does not appear to be installed", Messages[0]);
            Assert.True(Form.IsDisposed);
        }

        [Fact]
        public void AMachineWithoutTheServiceClosesTheForm()
        {
            // This Start value makes the service count as not detected, which also closes the
            // form.
            ServiceStart(4);
            Show();
            Assert.StartsWith("The Dentrix Ace Service was not detected.", Messages.Single());
            Assert.True(Form.IsDisposed);
        }

        [Fact]
        public void ALaterMajorVersionReadsTheDdpLibrary()
        {
            // A later major version with the 64-bit library loads without any message and enables
            // btnGo at once.
            InstalledVersion("16.0.0.0");
            UseTheLibraryOfTheUpdate();
            Show();
            Assert.Equal("64-BIT", Label("lblDDPArchitechture"));
            Assert.Empty(Messages);
            Assert.True(Field<Button>("btnGo").Enabled);
        }
    }
}
