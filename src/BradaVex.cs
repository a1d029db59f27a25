/*
 * Checks a server's installed version, its 32- or 64-bit service and its Java runtime setup, then
 * repairs the server config file and the runtime folders so they match the service in use.
 * BradaVex_Load runs when the form is shown and again after every action. It reads the version
 * from the registry, finds the ACE service and takes the install drive from its ImagePath, then
 * works out the DDP and service architectures and stores them in private fields and labels. The
 * button handlers depend on that state: btnGo_Click checks that the architectures agree, extracts
 * runtime folders if needed, rewrites ctsrvr.cfg, stops the service, swaps the folders and
 * restarts the service. btnFixConfig_Click rewrites only the config, and btnFixDDP64_Click runs an
 * update installer. Most errors show a message and close the form, and callers detect that through
 * IsDisposed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using BradaVex.Properties;

namespace BradaVex
{
   public partial class BradaVex : Form
   {
   

        #region Private Constants

        /// <summary>
        /// Indexes into the four-element version arrays in major.minor.build.fix order, used both
        /// for PP1_VERSION and for parsed versions.
        /// </summary>
        private const int MAJOR_VERSION = 0;
        private const int MINOR_VERSION = 1;
        private const int BUILD_VERSION = 2;
        private const int FIX_VERSION = 3;
        private const int VERSION_SIZE = 4;
        private const int VERSION_MIN_LENGTH = 7;
        /// <summary>
        /// Windows stores 4 in a service's Start registry value when the service is disabled.
        /// IsServer also uses 4 as the default when the value is missing, so a missing value counts
        /// as disabled.
        /// </summary>
        private const int SERVICE_START_DISABLED = 4;
        /// <summary>
        /// Self-extracting archives looked for in the current directory. ValidateJavaFiles runs one
        /// when the matching local runtime folders are missing.
        /// </summary>
        private const string JAVA_64_FILENAME = "Java64.exe";
        private const string JAVA_32_FILENAME = "Java32.exe";

        #endregion Private Constants

        #region Private Variables

        #region Read Only

        /// <summary>
        /// Baseline version used by DentrixVersionCanBe64Bit and BradaVex_Load.
        /// </summary>
        private readonly int[] PP1_VERSION = {15, 1, 256, 0};

        #endregion Read Only

        #region Writeable Variables

        /// <summary>
        /// Architecture flags set by BradaVex_Load and read by the button handlers.
        /// </summary>
        private bool _is64BitOs;
        private bool _is64BitDdp;
        private bool _is64BitService;
        /// <summary>
        /// Set by ValidateCtSrvr_cfg when any config line contains \Java\, then passed to
        /// CopyJavaFiles to choose whether the runtime folders go under a Java subfolder. The
        /// config step must therefore run before the copy.
        /// </summary>
        private bool _javaPathSaysJava;
        private bool _DDP2;
        /// <summary>
        /// Filled by ParseVersion during BradaVex_Load. Entries stay 0 from the point where parsing
        /// stopped.
        /// </summary>
        private int[] _versionArray;
        /// <summary>
        /// Set only by IsServer. Every service start, stop and wait in this class uses the
        /// controller found there.
        /// </summary>
        private ServiceController _dtxAceService;

        #endregion Writeable Variables
        #endregion Private Variables
        
        public BradaVex()
        {
            InitializeComponent();
            // Shows this program's assembly version in the corner label. The install checks wait
            // for the Shown event instead of running here.
            lblVELLABEXVersion.Text = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// Gets Dentrix Version as a string
        /// </summary>
        /// <returns>string representing the dentrix version</returns>
        private string DentrixVersion()
        {
            // On a 64-bit OS the key is read under Wow6432Node, where Windows keeps the registry
            // entries of 32-bit programs.
            if (_is64BitOs)
            {
                try
                {
                    using (var regKey = Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\Dentrix Dental Systems, Inc.\Dentrix\General"))
                    {
                        // A missing key makes OpenSubKey return null, and a missing value makes
                        // GetValue return null. Either way the next call throws and control
                        // reaches the catch.
                        return regKey.GetValue("Installed Version").ToString();
                    }
                }
                catch
                {
                    MessageBox.Show(Resources.BradaVex_DentrixVersion_Dentrix_does_not_appear_to_be_installed, Resources.BradaVex_Dentrix_Not_Detected_);
                    Close();
                }
            }
            else
            {
                try
                {
                    using (var regKey = Registry.LocalMachine.OpenSubKey(@"Software\Dentrix Dental Systems, Inc.\Dentrix\General"))
                    {
                        return regKey.GetValue("Installed Version").ToString();
                    }
                }
                catch
                {
                    MessageBox.Show(Resources.BradaVex_DentrixVersion_Dentrix_does_not_appear_to_be_installed, Resources.BradaVex_Dentrix_Not_Detected_);
                    Close();
                }
            }
            // Reached only after a failed read. ParseVersion then rejects the empty text through
            // its length check.
            return "";
        }

        private int[] ParseVersion()
        {
            var versionArray = new int[VERSION_SIZE];

            string[] sArray = lblDtxVersionNumber.Text.Split(' ');
            if (lblDtxVersionNumber.Text.Length > VERSION_MIN_LENGTH && lblDtxVersionNumber.Text.Contains('.'))
            {
                sArray = sArray[0].Split('.');
            }
            else
            {
                MessageBox.Show(Resources.BradaVex_DentrixVersion_Dentrix_does_not_appear_to_be_installed, Resources.BradaVex_Dentrix_Not_Detected_);
                Close();
            }
            // Anything other than exactly four dot-separated parts, for example "15.1.256", is
            // rejected and an all-zero array is returned.
            if (sArray.Length != VERSION_SIZE)
            {
                MessageBox.Show(Resources.BradaVex_DentrixVersion_Dentrix_does_not_appear_to_be_installed, Resources.BradaVex_Dentrix_Not_Detected_);
                Close();
                return versionArray;
            }
            // The && chain stops at the first part that is not a number. That part is left as 0 by
            // TryParse and the later parts keep their default of 0.
            if (int.TryParse(sArray[MAJOR_VERSION], out versionArray[MAJOR_VERSION])
               && int.TryParse(sArray[MINOR_VERSION], out versionArray[MINOR_VERSION])
               && int.TryParse(sArray[BUILD_VERSION], out versionArray[BUILD_VERSION])
               && int.TryParse(sArray[FIX_VERSION], out versionArray[FIX_VERSION]))
            {
                // Majors below 15 are reported as the wrong generation. The parsed array is still
                // returned.
                if(versionArray[MAJOR_VERSION] < PP1_VERSION[MAJOR_VERSION])
                {
                    MessageBox.Show(Resources.BradaVex_DentrixVersion_Dentrix_G5_does_not_appear_to_be_installed, Resources.BradaVex_Dentrix_G5_Not_Detected_);
                    Close();                    
                }
            }
            else
            {
                MessageBox.Show(Resources.BradaVex_DentrixVersion_Dentrix_G5_does_not_appear_to_be_installed, Resources.BradaVex_Dentrix_G5_Not_Detected_);
                Close();
            }

            return versionArray;
        }

        /// <summary>
        /// Tells you if the Dentrix Version Can be 64-Bit
        /// </summary>
        /// <param name="ver">the version array to check</param>
        /// <returns>true if it is supposed to be 64-Bit</returns>
        private bool DentrixVersionCanBe64Bit(int[] ver)
        {
            if(ver[MAJOR_VERSION] == PP1_VERSION[MAJOR_VERSION])
            {
                if(ver[MINOR_VERSION] == PP1_VERSION[MINOR_VERSION])
                {
                    // From build 312 on, the result is true only when the fix number is above 0.
                    if(ver[BUILD_VERSION] >= 312)
                    {
                        if (ver[FIX_VERSION] > PP1_VERSION[FIX_VERSION])
                        {
                            return true;
                        }
                        return false;
                    }
                    //Technically Dentrix 15.1 Version 2.1 can be 64-Bit
                    else if (ver[BUILD_VERSION] == (PP1_VERSION[BUILD_VERSION]+1)
                        && ver[FIX_VERSION] == (PP1_VERSION[FIX_VERSION]+2))
                    {
                        // PP1_VERSION's build 256 plus 1 and fix 0 plus 2, so this branch matches
                        // exactly 15.1.257.2.
                        _DDP2 = true;
                        return true;
                    }
                    return false;
                }
                else if (ver[MINOR_VERSION] > PP1_VERSION[MINOR_VERSION])
                {
                    return true;
                }
                return false;
            }
            else if (ver[MAJOR_VERSION] > PP1_VERSION[MAJOR_VERSION])
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks to see if this is a server, sets the ace service object
        /// </summary>
        /// <returns>bool</returns>
        private bool IsServer()
        {
            // Matches the service name without regard to case, then checks its Start value in the
            // registry, because a disabled service still appears in the service list.
            var services = ServiceController.GetServices();
            foreach (ServiceController testService in services)
            {
                if (testService.ServiceName.Equals("DentrixACEServer", StringComparison.OrdinalIgnoreCase))
                {
                    var server = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\services\DentrixACEServer");
                    try
                    {
                        // Any Start value other than 4, for example 2 for automatic or 3 for
                        // manual, counts as a usable server.
                        if ((int) (server.GetValue("Start", SERVICE_START_DISABLED)) != SERVICE_START_DISABLED)
                        {
                            _dtxAceService = testService;
                            return true;
                        }
                    }
                    finally
                    {
                        if (server != null) server.Dispose();
                    }
                    // Only the first matching service is considered. A disabled one ends the
                    // search with false.
                    break;
                }
            }
            return false;
        }

        /// <summary>
        /// Verifies if the CT_Status exists, it takes action to make sure that it does,
        /// including starting or restarting the service.
        /// </summary>
        /// <returns>true if the CT_Status exists</returns>
        private bool CtStatusExists()
        {
            // The status file is looked for at the root of the drive taken from lblCommonPath, so
            // BradaVex_Load must set that label first. For "D:\DENTRIX\COMMON\" the file is
            // D:\DENTRIX\DB\CTSTATUS.FCS.
            if (File.Exists(Path.GetPathRoot(lblCommonPath.Text) + "DENTRIX\\DB\\CTSTATUS.FCS"))
            {
                return true;
            }
            else
            {
                // When the file is missing, the action depends on the service state. A stopped
                // service is started, and a pending start or stop is waited on. Any other state,
                // Running included, shows an error and closes the form.
                if (_dtxAceService.Status == ServiceControllerStatus.Stopped)
                {
                    _dtxAceService.Start();
                    try
                    {
                        // WaitForStatus throws a timeout after 6 seconds. The catch then waits
                        // another 6 seconds before checking for the file once more, so one start
                        // attempt can block the UI for about 12 seconds.
                        _dtxAceService.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 6));
                    }
                    catch
                    {
                        Thread.Sleep(6000);
                        if (File.Exists(Path.GetPathRoot(lblCommonPath.Text) + "DENTRIX\\DB\\CTSTATUS.FCS"))
                        {
                            return true;
                        }
                        return false;
                    }
                    if (File.Exists(Path.GetPathRoot(lblCommonPath.Text) + "DENTRIX\\DB\\CTSTATUS.FCS"))
                    {
                        return true;
                    }
                }
                else if (_dtxAceService.Status == ServiceControllerStatus.StartPending)
                {
                    try
                    {
                        _dtxAceService.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 6));
                    }
                    catch
                    {
                        Thread.Sleep(6000);
                        if (File.Exists(Path.GetPathRoot(lblCommonPath.Text) + "DENTRIX\\DB\\CTSTATUS.FCS"))
                        {
                            return true;
                        }
                        return false;
                    }
                    if (File.Exists(Path.GetPathRoot(lblCommonPath.Text) + "DENTRIX\\DB\\CTSTATUS.FCS"))
                    {
                        return true;
                    }
                }
                else if (_dtxAceService.Status == ServiceControllerStatus.StopPending)
                {
                    try
                    {
                        // A stop in progress is waited on. If the file is still absent afterwards,
                        // the stopped service is started again, so this branch can block for about
                        // 18 seconds in all.
                        _dtxAceService.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 6));
                    }
                    catch
                    {
                        Thread.Sleep(6000);
                        if (File.Exists(Path.GetPathRoot(lblCommonPath.Text) + "DENTRIX\\DB\\CTSTATUS.FCS"))
                        {
                            return true;
                        }
                        return false;
                    }
                    if (File.Exists(Path.GetPathRoot(lblCommonPath.Text) + "DENTRIX\\DB\\CTSTATUS.FCS"))
                    {
                        return true;
                    }else if (_dtxAceService.Status == ServiceControllerStatus.Stopped)
                    {
                        _dtxAceService.Start();
                        try
                        {
                            _dtxAceService.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 6));
                        }
                        catch
                        {
                            Thread.Sleep(6000);
                            if (File.Exists(Path.GetPathRoot(lblCommonPath.Text) + "DENTRIX\\DB\\CTSTATUS.FCS"))
                            {
                                return true;
                            }
                            return false;
                        }
                        if (File.Exists(Path.GetPathRoot(lblCommonPath.Text) + "DENTRIX\\DB\\CTSTATUS.FCS"))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        MessageBox.Show(Resources.BradaVex_CtStatusExists_There_was_an_error_detecting_CTStatus_, Resources.BradaVex_CtStatusExists_CtStatus_Missing_Title_);
                        Close();
                    }
                }else
                {
                    MessageBox.Show(Resources.BradaVex_CtStatusExists_There_was_an_error_detecting_CTStatus_, Resources.BradaVex_CtStatusExists_CtStatus_Missing_Title_);
                    Close();
                }
            }
            // False here means the service was started or waited on and the file still did not
            // appear.
            return false;
        }

        /// <summary>
        /// Reads the ct_status to see if it is the 64 bit version or not, assumes 
        /// that you have done CtStatusExists()
        /// </summary>
        /// <returns>true if 64-Bit</returns>
        private bool ReadCtStatusFor64Bit()
        {
            // FileShare.ReadWrite lets the file be read while another process has it open for
            // writing. Closing the reader below also closes this stream.
            var fileStream = new FileStream(Path.GetPathRoot(lblCommonPath.Text) + "DENTRIX\\DB\\CTSTATUS.FCS", FileMode.Open, FileAccess.Read,FileShare.ReadWrite);
            var reader = new StreamReader(fileStream);
            string read = reader.ReadToEnd();
            reader.Close();
            // The later of the two phrases decides. With "32bit" at 40 and "64bit" at 900 the
            // result is true, and with them the other way round it is false. If neither is found,
            // -1 < -1 is false, so a file with no marker reads as 32-bit.
            int pos32 = read.LastIndexOf("Windows 32bit Operating System", StringComparison.OrdinalIgnoreCase);
            int pos64 = read.LastIndexOf("Windows 64bit Operating System", StringComparison.OrdinalIgnoreCase);
            if (pos32 < pos64)
            {
                return true;
            }
            return false;
        }

        private void ValidateJavaFiles()
        {
            // The paths are relative to the current directory. If either runtime folder for the
            // needed architecture is missing, the archive is extracted again. If the archive is
            // missing too, CollectJavaFilesFromInternet throws before extraction is reached.
            if (_is64BitService)
            {
                if (!Directory.Exists("java\\jre7") ||
                    !Directory.Exists("Java\\jdk1.7.0_17"))
                {
                    if (!File.Exists(JAVA_64_FILENAME))
                    {
                        CollectJavaFilesFromInternet(true);
                    }
                    UncompressJavaFolder(true);
                }
            }
            else
            {
                if (!Directory.Exists("java\\jre6") ||
                    !Directory.Exists("java\\jdk1_6_0_31"))
                {
                    if (!File.Exists(JAVA_32_FILENAME))
                    {
                        CollectJavaFilesFromInternet(false);
                    }
                    UncompressJavaFolder(false);
                }
            }
        }

        private void UncompressJavaFolder(bool is64)
        {
            // The archive is started by file name from the current directory. WaitForExit blocks
            // the UI thread until it ends, so extraction is finished before the caller continues.
            var unzip = new Process();
            if (is64)
            {
                unzip.StartInfo.FileName = JAVA_64_FILENAME;
            }
            else
            {
                unzip.StartInfo.FileName = JAVA_32_FILENAME;
            }
            unzip.Start();
            unzip.WaitForExit();
        }

        private void CollectJavaFilesFromInternet(bool get64)
        {
            // Always throws after asking for the archive. btnGo_Click catches
            // NotImplementedException and only resets its busy display.
            MessageBox.Show("Please send over the " + (get64 ? JAVA_64_FILENAME : JAVA_32_FILENAME) + " file.");
            throw new NotImplementedException("This is not yet designed to pull files from the web.");
        }

        private bool ValidateCtSrvr_cfg(bool is64, string driveLetter)
        {
            // Reset before reading so a true value from an earlier run cannot carry over to a
            // config with no \Java\ path.
            _javaPathSaysJava = false;
            // original receives every later edit, while cfgEdits keeps the lines as first read.
            // Comparing the two lists afterwards decides whether to rewrite the file.
            var original = new List<string>();
            var cfgEdits = new List<string>();
            var status_size = false;
            
            // A config that cannot be read ends as one that cannot be written.
            try
            {
                using (var reader = new StreamReader(new FileStream(driveLetter + "DENTRIX\\Server Files\\Faircom_bin\\ctsrvr.cfg", FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    do
                    {
                        // An empty file makes this first ReadLine return null, so the Contains
                        // call below throws and ends in the catch.
                        string current = reader.ReadLine();
                        //Lets get easy stuff out of the way first-- we will check if it should be 64-bit or not
                        //and replace /client/ with /server/ if it is, and vice versa.
                        if (current.Contains("SETENV", StringComparison.OrdinalIgnoreCase) && is64)
                        {
                            // These client/server swaps happen before the line is added to both
                            // lists, so they never count as a difference on their own. They reach
                            // the disk only when a later edit causes a rewrite. For 64-bit only
                            // SETENV lines change, while for 32-bit every line is swapped.
                            current = current.Replace("\\client\\", "\\server\\", StringComparison.OrdinalIgnoreCase);
                        }
                        else if (!is64)
                        {
                            current = current.Replace("\\server\\", "\\client\\", StringComparison.OrdinalIgnoreCase);
                        }

                        if (current.Contains("CTSTATUS_SIZE", StringComparison.OrdinalIgnoreCase))
                        {
                            status_size = true;
                        }

                        original.Add(current);
                        cfgEdits.Add(current);

                        if (current.Contains("\\Java\\", StringComparison.OrdinalIgnoreCase))
                        {
                            _javaPathSaysJava = true;
                        }
                    } while (!reader.EndOfStream);
                    reader.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.BradaVex_ValidateCtSrvr_cfg_Access_Denied_ + ex.Message, Resources.BradaVex_ValidateCtSrvr_cfg_Access_Denied_Title);
                Close();
                return false;
            }
            // Appending the missing CTSTATUS_SIZE setting, preceded by two blank lines, makes the
            // lists differ in length and so always forces a rewrite.
            if(!status_size)
                original.Add(Environment.NewLine + Environment.NewLine + "CTSTATUS_SIZE           -10485760");
            
            //Then we search each line for a need to replace the driveLetter.
            for (int i = 0; i < original.Count; i++)
            {
                // Lines starting with ';' are left alone, both for drive letters and for the other
                // edits below.
                if (!original[i].StartsWith(";"))
                {
                    // j stops 5 characters before the end, so a letter is checked only when at
                    // least two characters follow its colon-backslash.
                    for (int j = 0; j < (original[i].Length - 4); j++)
                    {
                        if (original[i].Length > (3 + j) && original[i].Substring(j + 1, 2) == ":\\")
                        {
                            // This comparison is case-sensitive. With driveLetter "D:\", "SETENV
                            // X=C:\DENTRIX" becomes "SETENV X=D:\DENTRIX", and a lowercase "d:\"
                            // is rewritten as "D:\". The line's length does not change.
                            if (original[i][j].ToString(CultureInfo.InvariantCulture) !=
                                driveLetter.Substring(0, 1))
                            {
                                //Fix the drive letters to match.
                                original[i] = original[i].Substring(0, j) + driveLetter.Substring(0, 1).ToUpper() +
                                              original[i].Substring(j + 1, (original[i].Length - (j + 1)));
                            }
                        }
                    }
                    if (is64)
                    {
                        // 64-bit configs point at jre7 and jdk1.7.0_17, and 32-bit ones at jre6
                        // and jdk1_6_0_31. These are the same folders CopyJavaFiles installs.
                        if (original[i].Contains("jre6", StringComparison.OrdinalIgnoreCase))
                        {
                            original[i] = original[i].Replace("jre6", "jre7");
                        }
                        if (original[i].Contains("jdk1_6_0_31", StringComparison.OrdinalIgnoreCase))
                        {
                            original[i] = original[i].Replace("jdk1_6_0_31", "jdk1.7.0_17");
                        }
                    }
                    else
                    {
                        if (original[i].Contains("jre7", StringComparison.OrdinalIgnoreCase))
                        {
                            original[i] = original[i].Replace("jre7", "jre6");
                        }
                        if (original[i].Contains("jdk1.7.0_17", StringComparison.OrdinalIgnoreCase))
                        {
                            original[i] = original[i].Replace("jdk1.7.0_17", "jdk1_6_0_31");
                        }
                    }
                    // The BROADCAST_DATA value is replaced with this machine's name in upper case
                    // whenever the line does not already contain that name, ignoring case.
                    if (original[i].StartsWith("BROADCAST_DATA", StringComparison.OrdinalIgnoreCase) && !original[i].Contains(Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                    {
                        original[i] = "BROADCAST_DATA          " + Environment.MachineName.ToUpper();
                    }
                }
            }

            // The comparison ignores case, so a drive letter changed only from lowercase to
            // uppercase does not cause a rewrite on its own.
            if (!StringListEqual(original, cfgEdits))
            {
                try
                {
                    // The old file is kept by renaming it with a yyyyMMdd-HHmmss suffix. A second
                    // rewrite within the same second finds that name taken, throws, and lands in
                    // the catch.
                    File.Move(driveLetter + "DENTRIX\\Server Files\\Faircom_bin\\ctsrvr.cfg", driveLetter + "DENTRIX\\Server Files\\Faircom_bin\\ctsrvr.cfg" + DateTime.Now.ToString("yyyyMMdd-HHmmss"));
                    using (var writer = new StreamWriter(driveLetter + "DENTRIX\\Server Files\\Faircom_bin\\ctsrvr.cfg", false))
                    {
                        foreach (string line in original)
                        {
                            writer.WriteLine(line);
                        }
                        writer.Close();
                    }
                    // True means the file was rewritten; false means nothing changed, or reading or
                    // writing threw and the form is closing.
                    return true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(Resources.BradaVex_ValidateCtSrvr_cfg_Access_Denied_ + ex.Message, Resources.BradaVex_ValidateCtSrvr_cfg_Access_Denied_Title);
                    Close();    
                }                
            }
            return false;
        }

        private bool StringListEqual(List<string> list1, List<string> list2 , StringComparison compareType=StringComparison.OrdinalIgnoreCase)
        {
            // Lists of different length are unequal at once. Otherwise lines are compared pairwise
            // by index using compareType, which defaults to OrdinalIgnoreCase.
            if (list1.Count != list2.Count)
                return false;
            for (int i = 0; i < list2.Count; i++)
            {
                if (!list1[i].Equals(list2[i], compareType))
                {
                    return false;
                }
            }
            return true;
        }

        private void CopyJavaFiles(bool is64Bit, bool useJavaFolder)
        {
            // Collects every file and subfolder under the local runtime folders. Each path is then
            // made relative to the local java folder, so "java\jre7\bin\x.dll" becomes
            // "jre7\bin\x.dll" and can be rebuilt under the target.
            var directoriesToCreate = new List<string>();
            var filesToCopy = new List<string>();
            if (is64Bit)
            {
                filesToCopy.AddRange(GetFileNames("java\\jdk1.7.0_17", ref directoriesToCreate));
                filesToCopy.AddRange(GetFileNames("java\\jre7", ref directoriesToCreate));
            }
            else
            {
                filesToCopy.AddRange(GetFileNames("java\\jre6", ref directoriesToCreate));
                filesToCopy.AddRange(GetFileNames("java\\jdk1_6_0_31", ref directoriesToCreate));
            }

            for (int i = 0; i < directoriesToCreate.Count; i++)
            {
                // The first Replace matters only when a path is absolute under the current
                // directory. The second drops the relative java\ prefix, matched without regard to
                // case.
                directoriesToCreate[i] = directoriesToCreate[i].Replace(Environment.CurrentDirectory + "\\Java", "",
                                                                  StringComparison.OrdinalIgnoreCase).Replace(
                                                                      "Java\\", "", StringComparison.OrdinalIgnoreCase);
            }
            for (int i = 0; i < filesToCopy.Count; i++)
            {
                filesToCopy[i] = filesToCopy[i].Replace(Environment.CurrentDirectory + "\\Java", "",
                                                                    StringComparison.OrdinalIgnoreCase).Replace(
                                                                        "Java\\", "", StringComparison.OrdinalIgnoreCase);
            }
            try
            {
                // Existing runtime folders are renamed with a yyyyMMdd-HHmmss suffix first,
                // because File.Copy without overwrite throws when a target file already exists. A
                // whole Java folder is moved when present and the copy goes into it; otherwise the
                // version 6 folders are always moved and the version 7 folders only for 64-bit.
                if (useJavaFolder && Directory.Exists(Path.GetPathRoot(lblCommonPath.Text) + "DENTRIX\\Server Files\\Faircom_bin\\Java"))
                {
                    Directory.Move(Path.GetPathRoot(lblCommonPath.Text) + "DENTRIX\\Server Files\\Faircom_bin\\Java", Path.GetPathRoot(lblCommonPath.Text) + "DENTRIX\\Server Files\\Faircom_bin\\Java" + DateTime.Now.ToString("yyyyMMdd-HHmmss"));
                }
                else
                {
                    //Move the 6 one first:
                    if (Directory.Exists(Path.GetPathRoot(lblCommonPath.Text) + "DENTRIX\\Server Files\\Faircom_bin\\jdk1_6_0_31"))
                    {
                        Directory.Move(Path.GetPathRoot(lblCommonPath.Text) + "DENTRIX\\Server Files\\Faircom_bin\\jdk1_6_0_31", Path.GetPathRoot(lblCommonPath.Text) + "DENTRIX\\Server Files\\Faircom_bin\\jdk1_6_0_31" + DateTime.Now.ToString("yyyyMMdd-HHmmss"));
                    }
                    if (Directory.Exists(Path.GetPathRoot(lblCommonPath.Text) + "DENTRIX\\Server Files\\Faircom_bin\\jre6"))
                    {
                        Directory.Move(Path.GetPathRoot(lblCommonPath.Text) + "DENTRIX\\Server Files\\Faircom_bin\\jre6", Path.GetPathRoot(lblCommonPath.Text) + "DENTRIX\\Server Files\\Faircom_bin\\jre6" + DateTime.Now.ToString("yyyyMMdd-HHmmss"));
                    }
                    if (is64Bit)
                    {
                        if (Directory.Exists(Path.GetPathRoot(lblCommonPath.Text) + "DENTRIX\\Server Files\\Faircom_bin\\jdk1.7.0_17"))
                        {
                            Directory.Move(Path.GetPathRoot(lblCommonPath.Text) + "DENTRIX\\Server Files\\Faircom_bin\\jdk1.7.0_17", Path.GetPathRoot(lblCommonPath.Text) + "DENTRIX\\Server Files\\Faircom_bin\\jdk1.7.0_17" + DateTime.Now.ToString("yyyyMMdd-HHmmss"));
                        }
                        if (Directory.Exists(Path.GetPathRoot(lblCommonPath.Text) + "DENTRIX\\Server Files\\Faircom_bin\\jre7"))
                        {
                            Directory.Move(Path.GetPathRoot(lblCommonPath.Text) + "DENTRIX\\Server Files\\Faircom_bin\\jre7", Path.GetPathRoot(lblCommonPath.Text) + "DENTRIX\\Server Files\\Faircom_bin\\jre7" + DateTime.Now.ToString("yyyyMMdd-HHmmss"));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _dtxAceService.Start();
                MessageBox.Show(Resources.BradaVex_CopyJavaFiles_Error_ + ex.Message, Resources.BradaVex_CopyJavaFiles_Rename_Error_title_);
                Close();
                return;
            }
            // When useJavaFolder is set, the Java folder was just renamed away, so it is created
            // again before copying into it.
            if (useJavaFolder && 
                !Directory.Exists(Path.GetPathRoot(lblCommonPath.Text) + "DENTRIX\\Server Files\\Faircom_bin\\Java"))
            {
                Directory.CreateDirectory(Path.GetPathRoot(lblCommonPath.Text) + "DENTRIX\\Server Files\\Faircom_bin\\Java\\");
            }

            // GetFileNames lists directories parents first, and CreateDirectory also creates any
            // missing parent folders.
            foreach (string directory in directoriesToCreate)
            {
                Directory.CreateDirectory(Path.GetPathRoot(lblCommonPath.Text) + "DENTRIX\\Server Files\\Faircom_bin" + (useJavaFolder ? "\\Java\\" : "\\") + directory);
            }
            foreach (string file in filesToCopy)
            {
                // Sources are read from the local java folder. This File.Copy does not overwrite,
                // which is why the old folders are renamed first. Exceptions from this loop go to
                // the caller.
                File.Copy("java\\" + file, Path.GetPathRoot(lblCommonPath.Text) +
                                                      "DENTRIX\\Server Files\\Faircom_bin" +
                                                      (useJavaFolder ? "\\Java\\" : "\\") +
                                                      file);
            }
        }

        private List<string> GetFileNames(string dir, ref List<string> directories)
        {
            // Works depth-first. The files of dir come first, then each subfolder is added to
            // directories before its own contents, so parents always come before their children.
            List<string> fullDirectory = new List<string>();

            foreach (string file in Directory.GetFiles(dir))
            {
                fullDirectory.Add(file);
            }
            var subDirectories = Directory.GetDirectories(dir);
            if (subDirectories.Length > 0)
            {
                foreach (string currentDir in subDirectories)
                {
                    directories.Add(currentDir);
                    fullDirectory.AddRange(GetFileNames(currentDir, ref directories));
                }
            }
            return fullDirectory;
        }

        private void StopDentrixAceService()
        {
            try
            {
                // Each wait is capped at one minute. Any exception, a timeout included, is
                // swallowed, so callers check Status afterwards to see whether the service really
                // stopped.
                switch (_dtxAceService.Status)
                {
                    case ServiceControllerStatus.Running:
                        _dtxAceService.Stop();
                        _dtxAceService.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 1, 0));

                        break;
                    // A service that is still starting is waited on until Running before the stop
                    // is sent.
                    case ServiceControllerStatus.StartPending:
                        //Going to assume it is a fluke and it will probably work...
                            _dtxAceService.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 1, 0));
                            _dtxAceService.Stop();
                            _dtxAceService.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 1, 0)); 
                        break;
                    case ServiceControllerStatus.StopPending:
                            _dtxAceService.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 1, 0)); 
                        break;
                    case ServiceControllerStatus.Stopped:
                        //DO NOTHING
                        break;
                }
            }
            catch
            {
                //NOTHING
            }
        }
        
        private void BradaVex_Load(object sender, EventArgs e)
        {
            // This handler is wired to the form's Shown event and called again after each action
            // to re-read all state. The loading image is brought forward and the form repainted
            // because the checks below run on the UI thread and block painting.
            pbLoading.BringToFront();
            this.Refresh();
            //Check to make sure Dentrix Is Installed.
            _is64BitOs = Environment.Is64BitOperatingSystem;

            // Order matters here: the OS flag picks the registry view in DentrixVersion, and the
            // version text must be on the label before ParseVersion reads it.
            lblOSArchitecture.Text = _is64BitOs ? "64-BIT" : "32-BIT";

            lblDtxVersionNumber.Text = DentrixVersion();
            
            _versionArray = ParseVersion();
            
            //See if this is a server or not.
            if (IsServer())
            {
                //This is a server.
                RegistryKey server = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\services\DentrixACEServer");
                // The install drive comes from the service ImagePath. For "D:\DENTRIX\Server
                // Files\Faircom_bin\x.exe", both labels start with "D:\", and every later path is
                // built from these labels.
                lblCommonPath.Text = Path.GetPathRoot(server.GetValue("ImagePath").ToString()) + "DENTRIX\\COMMON\\";
                lblServicesPath.Text = Path.GetPathRoot(server.GetValue("ImagePath").ToString()) + "DENTRIX\\Server Files\\Faircom_bin\\";
                server.Close();
            }
            else
            {
                //This isn't a server!
                MessageBox.Show("The Dentrix Ace Service was not detected.  This usually means this is a Workstation.  Please run this application on the server while logged in as an administrator.", "Dentrix G5: DDP Update - Not Detected.");
                // Without the service there are no paths to work from, so loading stops here.
                Close();
                return;
            }
            
            //if this is Dentrix G5 Pt Pay 1 or greater
            if ((_versionArray[MAJOR_VERSION] == PP1_VERSION[MAJOR_VERSION]
                && ((_versionArray[MINOR_VERSION] == PP1_VERSION[MINOR_VERSION]
                   && _versionArray[BUILD_VERSION] >= PP1_VERSION[BUILD_VERSION])
               || _versionArray[MINOR_VERSION] > PP1_VERSION[MINOR_VERSION]))
               || _versionArray[MAJOR_VERSION] > PP1_VERSION[MAJOR_VERSION])
            {
                //The DDP Library should exist.
                //"DPDBAccess.dll"
                //find it.
                if(File.Exists(Path.Combine(lblServicesPath.Text,"DPDBAccess.dll")))
                {
                    //Its a comparison, but possibly not the best.
                    FileVersionInfo f = FileVersionInfo.GetVersionInfo(Path.Combine(lblServicesPath.Text,"DPDBAccess.dll"));
                    // The DDP library counts as 64-bit when its file description contains "(64)".
                    // Versions below 15.1.256 skip this check and count as 32-bit.
                    _is64BitDdp = f.FileDescription.Contains("(64)", StringComparison.OrdinalIgnoreCase);
                }
                else
                {
                    //The DPDBAccess.dll wasn't located! Abort
                    MessageBox.Show("The DDP Update not installed properly.  Please Check for updates and run the DDP Update now.  If it is not listed, please contact Dentrix Support at 1-800-336-8749 for assistance.", "Dentrix G5: DDP Update - Not Detected.");
                    Close();
                }
                
            }
            else
            {
                //We are prior to the DDP 64-Bit version
                _is64BitDdp = false;
            }

            lblDDPArchitechture.Text = _is64BitDdp ? "64-BIT" : "32-BIT"; 
            
            // CtStatusExists uses the _dtxAceService that IsServer set above, and it may start or
            // wait on the service.
            if (CtStatusExists())
            {
                try
                {
                    // A read error, such as the file being locked, shows a message and closes the
                    // form.
                    _is64BitService = ReadCtStatusFor64Bit();
                    lblServiceArchitecture.Text = _is64BitService ? "64-BIT" : "32-BIT";
                }
                catch (Exception ex)
                {
                    MessageBox.Show("There was an error reading essential files.\n" + ex.Message, "CTStatus Error");
                    Close();
                }
            }
            else
            {
                MessageBox.Show(Resources.BradaVex_CtStatusExists_There_was_an_error_detecting_CTStatus_, Resources.BradaVex_CtStatusExists_CtStatus_Missing_Title_);
                Close();
            }
            btnGo.Text = "&Replace Java Folders";
            // A 64-bit service with a 32-bit DDP library disables the folder replacement and
            // points the user to the installer button instead.
            if(_is64BitService && !_is64BitDdp)
            {
                btnGo.Enabled = false;
                //Try to fix:
                btnFixDDP64.Enabled = true;
                MessageBox.Show("Please click the Fix DDP 64 button.");
                
            }
            else
            {
                btnGo.Enabled = true;
                btnFixDDP64.Enabled = false;
            }
            // The busy overlay is hidden only at the end, after all checks are done.
            lblProcessing.Visible = false;
            pbLoading.Visible = false;
        }

        private void btnGo_Click(object sender, EventArgs e)
        {
            /////Start the Go!
            //Change the text on the button during processing
            btnGo.Text = "Processing...";
            lblProcessing.Visible = true;
            pbLoading.Visible = true;
            if(MessageBox.Show("Proceeding will stop your Dentrix services and will kick everyone out of the Dentrix software.\n\nPlease be sure everyone is out.\n\nProceed?", "Out of Dentrix", MessageBoxButtons.YesNo, MessageBoxIcon.Warning)==DialogResult.No)
            {
                btnGo.Text = "Replace Java Folders";
                lblProcessing.Visible = false;
                pbLoading.Visible = false;
                return;
            }
            //Dentrix Version Can be 64-Bit is TRUE
            if(DentrixVersionCanBe64Bit(_versionArray) && _is64BitOs)
            {
                //Something is not quite right here...
                if ((!_is64BitDdp || !_is64BitService) && !_DDP2)
                {
                    MessageBox.Show("The Dentrix version installed (" + lblDtxVersionNumber.Text + ") should be running a 64-bit version.  However, this computer seems to have some 32-bit service files.  Please contact Dentrix Support at 1-800-DENTRIX (1-800-336-8749) for further assistance.", "64-Bit On 32-Bit");
                    btnGo.Text = "Replace Java Folders";
                    lblProcessing.Visible = false;
                    pbLoading.Visible = false;
                    return;
                }
            }
                //Dentrix Version Can be 64-Bit is FALSE
            else if (_is64BitDdp || _is64BitService)
            {
                //Something is not quite right here...
                MessageBox.Show("The Dentrix version installed (" + lblDtxVersionNumber.Text + ") doesn't have a compatible 64-bit version.  However, this computer seems to have elements of a 64-bit service.  Please contact Dentrix Support at 1-800-DENTRIX (1-800-336-8749) for further assistance.", "64-Bit On 32-Bit");
                // Reached when the version cannot be 64-bit or the OS is 32-bit, yet the DDP
                // library or the service reads as 64-bit.
                btnGo.Text = "Replace Java Folders";
                lblProcessing.Visible = false;
                pbLoading.Visible = false;
                return;
            }

            /******************************************************************************/

            /*   Actual Feature Repair work:   */
            ////1 -- Check that files are where they are supposed to be.
            try
            {
                // Runs before the service is touched, so a missing archive ends the action without
                // stopping anything.
                ValidateJavaFiles();
            }
            catch (NotImplementedException)
            {
                btnGo.Text = "Replace Java Folders";
                lblProcessing.Visible = false;
                pbLoading.Visible = false;
                return;
            }
            catch (Exception ex)
            {
                // Any other extraction failure shows the message and stack trace and returns
                // before the config is changed.
                lblProcessing.Visible = false;
                pbLoading.Visible = false;
                MessageBox.Show(ex.Message + Environment.NewLine + Environment.NewLine + ex.StackTrace);
                return;
            }
            
            ////2 -- Configure Ctsrvr.cfg file and save a backup.
            ValidateCtSrvr_cfg(_is64BitService, Path.GetPathRoot(lblCommonPath.Text));
            // A config that could not be read or rewritten has closed the form.
            if (IsDisposed)
            {
                return;
            }
            
            ////3 -- Stop the Dentrix Ace Service
            StopDentrixAceService();
            ////4 -- Move Current Java Service Files
                if (_dtxAceService.Status == ServiceControllerStatus.Stopped)
                {
                    // _javaPathSaysJava comes from the config read just above, so the folders are
                    // placed where that config's lines point.
                    CopyJavaFiles(_is64BitService, _javaPathSaysJava);
                    // A folder that could not be renamed has started the service and closed the form.
                    if (IsDisposed)
                    {
                        return;
                    }
                    ////5 -- Restart the Dentrix Service
                    _dtxAceService.Start();
                }
                else
                {
                    // If the service has still not stopped after the waits in
                    // StopDentrixAceService, nothing is copied.
                    MessageBox.Show("The service did not stop, so the Java folders were not replaced.  Please try again.", "Service Not Stopped");
                    btnGo.Text = "Replace Java Folders";
                    lblProcessing.Visible = false;
                    pbLoading.Visible = false;
                    return;
                }
                ////6 -- Cleanup, deletes the generated Java folder
                if (Directory.Exists("Java"))
                {
                    // Deletes the extracted local Java folder. The archive file stays, so a later
                    // run can extract it again.
                    Directory.Delete("Java", true);
                }
            // Reloading re-reads the status file and refreshes the labels so the form shows the
            // new state.
            BradaVex_Load(sender,e);
            MessageBox.Show("All Java references have been repaired.  It is now safe to go back into the system.", "Success!");
        }

        private void btnFixDDP64_Click(object sender, EventArgs e)
        {
            lblProcessing.Visible = true;
            btnFixDDP64.Enabled = false;
            pbLoading.Visible = true;
            this.Refresh();
            //Look for update installers.
            var updateInstallsPath = Path.GetPathRoot(lblServicesPath.Text) + "Dentrix\\Common\\Installs\\";
            // Installers are looked for under the Installs folder on the services drive, and the
            // first one found in the order below is run.
            var updateInstalls = new Process();
            var updateInstalExe= "";
            if(File.Exists(Path.Combine(updateInstallsPath,"Dentrix G5.2\\DTXG5_2.exe")))
            {
                updateInstalExe = "Dentrix G5.2\\DTXG5_2.exe";                    
            }
            else if(File.Exists(Path.Combine(updateInstallsPath,"Dentrix G5.1 Update 3\\DTXG5_1_3.exe")))
            {
                updateInstalExe = "Dentrix G5.1 Update 3\\DTXG5_1_3.exe";
            }
            else if(File.Exists(Path.Combine(updateInstallsPath,"Dentrix G5.1 Hotfix 2.5\\DTXG51_HF2_W8.exe")))
            {
                updateInstalExe = "Dentrix G5.1 Hotfix 2.5\\DTXG51_HF2_W8.exe";
            }
            else if(File.Exists(Path.Combine(updateInstallsPath,"Dentrix G5.1 DB Service Patch\\DtxG5DBUpdate.exe")))
            {
                updateInstalExe = "Dentrix G5.1 DB Service Patch\\DtxG5DBUpdate.exe";
            }else
            {
                //Unable to find the update installers
                MessageBox.Show("Unable to detect the instal package.  Please re-run the server-side update for the most recent version of Dentrix.");
                btnFixDDP64.Enabled = true;
                lblProcessing.Visible = false;
                pbLoading.Visible = false;
                return;
            }
            // The installer runs with no arguments and the UI thread waits until it exits. The
            // form then reloads to detect the DDP library again.
            updateInstalls.StartInfo.FileName = Path.Combine(updateInstallsPath,updateInstalExe);
            updateInstalls.Start();
            updateInstalls.WaitForExit();
            btnFixDDP64.Enabled = true;
            BradaVex_Load(sender, e);
        }

        private void pbRefresh_Click(object sender, EventArgs e)
        {
            // Shows the busy display and re-runs every detection without changing anything.
            lblProcessing.Visible = true;
            pbLoading.Visible = true;
            BradaVex_Load(sender, e);
        }

        private void btnFixConfig_Click(object sender, EventArgs e)
        {
            lblProcessing.Visible = true;
            btnFixConfig.Enabled = false;
            pbLoading.Visible = true;
            this.Refresh();
            // The service is stopped while the config is rewritten and started again whatever the
            // result; a service that did not stop keeps its config as it is.
            StopDentrixAceService();
            if (_dtxAceService.Status != ServiceControllerStatus.Stopped)
            {
                MessageBox.Show("The service did not stop, so the config file was not changed.  Please try again.", "Config File Analysis");
                btnFixConfig.Enabled = true;
                // Reloading also re-reads the service state, so a retry starts from fresh values.
                BradaVex_Load(sender, e);
                return;
            }
            var isFixed = ValidateCtSrvr_cfg(_is64BitService, Path.GetPathRoot(lblCommonPath.Text));
            _dtxAceService.Start();
            // A config that could not be read or rewritten has closed the form.
            if (IsDisposed)
            {
                return;
            }
            MessageBox.Show(isFixed
                                ? "Config File has been updated."
                                : "The config File has been validated and is correct.",
                            "Config File Analysis");
            btnFixConfig.Enabled = true;
            BradaVex_Load(sender,e);
        }
   }
}
