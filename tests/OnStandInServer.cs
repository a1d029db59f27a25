using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

// The tests share the working directory and the registry.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BradaVex.Tests
{
    /// <summary>
    /// Runs the form on a stand-in server that stubs/server/layout.sh lays out in a temporary
    /// folder, the working directory; each message box it shows is answered and its text kept.
    /// </summary>
    public abstract class OnStandInServer : IDisposable
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        // The names that the form builds for the server's files on Linux, where the drive root is empty.
        protected const string Status = "DENTRIX\\DB\\CTSTATUS.FCS";
        protected const string Config = "DENTRIX\\Server Files\\Faircom_bin\\ctsrvr.cfg";
        protected const string Library = "DENTRIX\\Server Files\\Faircom_bin\\/DPDBAccess.dll";
        protected const string JavaFolder = "DENTRIX\\Server Files\\Faircom_bin\\Java";
        private readonly string _startDirectory = Environment.CurrentDirectory;
        private readonly string _server = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        protected readonly List<string> Messages = new List<string>();
        protected readonly BradaVex Form;

        protected OnStandInServer()
        {
            var top = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(top, "stubs/server/layout.sh")))
            {
                top = Path.GetDirectoryName(top.TrimEnd('/'));
            }
            var layout = Process.Start(new ProcessStartInfo("sh", "\"" + top + "/stubs/server/layout.sh\" " + _server) { UseShellExecute = false });
            layout.WaitForExit();
            Assert.Equal(0, layout.ExitCode);
            Environment.CurrentDirectory = _server;
            Form = new BradaVex();
        }

        /// <summary>
        /// Sets the installed version through the registry API.
        /// </summary>
        protected static void InstalledVersion(string version)
        {
            SetRegistryValue(@"Software\Wow6432Node\Dentrix Dental Systems, Inc.\Dentrix\General", "Installed Version", version);
        }

        /// <summary>
        /// Sets the service's Start value through the registry API.
        /// </summary>
        protected static void ServiceStart(int start)
        {
            SetRegistryValue(@"SYSTEM\CurrentControlSet\services\DentrixACEServer", "Start", start);
        }

        private static void SetRegistryValue(string keyName, string name, object value)
        {
            using (var key = Registry.LocalMachine.CreateSubKey(keyName))
            {
                key.SetValue(name, value);
                key.Flush();
            }
        }

        /// <summary>
        /// Puts the 64-bit library that the update installer carries in place, as after Fix DDP 64.
        /// </summary>
        protected static void UseTheLibraryOfTheUpdate()
        {
            File.Copy("Dentrix/Common/Installs/Dentrix G5.2/DPDBAccess.dll", Library, true);
        }

        /// <summary>
        /// Runs the action, giving each message box that it shows the answer.
        /// </summary>
        private void Answering(DialogResult answer, Action action)
        {
            var answered = new HashSet<Form>();
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && answered.Add(f)).ToList())
                    {
                        Messages.Add((string)box.GetType().GetField("msgbox_text", Private).GetValue(box));
                        box.DialogResult = answer;
                    }
                };
                timer.Start();
                action();
            }
        }

        /// <summary>
        /// Shows the form, which loads it through its Shown event.
        /// </summary>
        protected void Show()
        {
            Answering(DialogResult.OK, Form.Show);
        }

        /// <summary>
        /// Clicks a control of the form, as its Click event runs the handler joined to it.
        /// </summary>
        protected void Click(string control, DialogResult answer = DialogResult.Yes)
        {
            var clicked = Field<Control>(control);
            Answering(answer, () => typeof(Control).GetMethod("OnClick", Private).Invoke(clicked, new object[] {EventArgs.Empty}));
        }

        protected T Field<T>(string name)
        {
            return (T)typeof(BradaVex).GetField(name, Private).GetValue(Form);
        }

        protected string Label(string name)
        {
            return Field<Label>(name).Text;
        }

        protected object Call(string method, params object[] args)
        {
            return typeof(BradaVex).GetMethod(method, Private).Invoke(Form, args);
        }

        public void Dispose()
        {
            Form.Dispose();
            Environment.CurrentDirectory = _startDirectory;
            Directory.Delete(_server, true);
        }
    }
}
