/*
 * Wraps the ActiveLock licensing library so the application can read, activate and remove its
 * license. The four-argument constructor configures one ActiveLock instance with product name,
 * version and key, points its key store at a shell folder and its auto-register file at c:\temp,
 * hooks the ValidateValue event and calls Init last. InitializeLicense asks ActiveLock for the
 * license state and turns it into a ReturnLicense, rebuilding the display list _LicenseInfoLST and
 * the typed _LicenseDetails. ActivateKey registers a key and then refreshes through
 * InitializeLicense. Library errors are caught, logged to LicenseError.txt and mapped to user
 * messages by substring matching.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Data;
using System.IO;
using Microsoft.VisualBasic;
using ActiveLock3_6NET;
using System.Runtime.InteropServices;
using System.Drawing.Printing;

namespace NorroVo
{
    public class License
    {
        /// <summary>
        /// Created by the four-argument constructor; with the parameterless constructor it stays
        /// null, so methods that call into it end in their catch blocks.
        /// </summary>
        private ActiveLock3_6NET._IActiveLock MyActiveLock   //IActiveLock
        {
            get;
            set;
        }

        /// <summary>
        /// Held in a property so the ValidateValue subscription made in the constructor stays
        /// attached to the notifier that ActiveLock raises events on.
        /// </summary>
        private ActiveLockEventNotifier ActiveLockEventSink       //ActiveLockEventNotifier
        {
            get;
            set;
        }

        [DllImport("kernel32", EntryPoint = "GetLastError")]
        private static extern int GetLastError();

        private const short FORMAT_MESSAGE_FROM_SYSTEM = 4096;
        private const short MAX_MESSAGE_LENGTH = 512;
        [DllImport("kernel32", EntryPoint = "FormatMessage")]
        private static extern int FormatMessage(int dwFlags, ref int lpSource, int dwMessageId, int dwLanguageId, string lpBuffer, int nSize, ref int Arguments);
        [DllImport("kernel32", EntryPoint = "LoadLibrary")]
        private static extern int LoadLibrary(string lpLibFileName);
        [DllImport("kernel32", EntryPoint = "FreeLibrary")]
        private static extern int FreeLibrary(int hLibModule);
        [DllImport("kernel32", EntryPoint = "GetSystemDirectory")]
        private static extern int GetSystemDirectory(string lpBuffer, int nSize);
        [DllImport("kernel32", EntryPoint = "GetWindowsDirectory")]
        private static extern int GetWindowsDirectory(string lpBuffer, int nSize);
        [DllImport("user32", EntryPoint = "SetWindowWord")]
        private static extern int SetWindowWord(int hWnd, int nIndex, int wNewWord);
        [DllImport("kernel32", EntryPoint = "Sleep")]
        private static extern int Sleep(int dwMilliseconds);
        private const short GWW_HWNDPARENT = -8;

        /// <summary>
        /// CharSet.Auto lets the StringBuilder receive the folder path text written by the shell.
        /// </summary>
        [DllImport("shfolder.dll", EntryPoint = "SHGetFolderPath", CharSet = CharSet.Auto)]
        private static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, int dwFlags, StringBuilder lpszPath);

        /// <summary>
        /// Builds &lt;folder
        /// 46&gt;\&lt;product&gt;&lt;version&gt;\&lt;product&gt;&lt;version&gt;.lic followed by a
        /// space, the same string the constructor stores in strKeyStorePath, so callers can locate
        /// the key store without creating an ActiveLock instance. For "Smart Bill" and "2.0" the
        /// tail is "\Smart Bill2.0\Smart Bill2.0.lic ". The two strings must stay identical
        /// character for character to name the same file.
        /// </summary>
        public string LicensePath(string _LicenseProduct, string _Version, string AppPath)
        {
            string F;
            string LicPath;
            F = "";
            LicPath = "";

            F = GetPath(46);
            LicPath = F + @"\" + _LicenseProduct + _Version + @"\" + _LicenseProduct + _Version + @".lic ";

            return LicPath;
        }

        /// <summary>
        /// Label/value pairs for display; cleared and refilled on every InitializeLicense call.
        /// </summary>
        public List<LicenseInfo> _LicenseInfoLST = new List<LicenseInfo>();
        /// <summary>
        /// Replaced with a fresh object on every InitializeLicense call, so a reference taken
        /// earlier keeps the older values.
        /// </summary>
        public LicenseInfoDetails _LicenseDetails = new LicenseInfoDetails();
        /// <summary>
        /// Set by the constructor and passed to ActiveLock again by KillLicense.
        /// </summary>
        string strKeyStorePath = "";
        string AppfilePath = "";
        bool FunctionalitiesEnabled = false;

        /// <summary>
        /// These are static and the constructor overwrites them, so every License instance shares
        /// the values of the most recently constructed one; GenerateKey reads them for its message
        /// text.
        /// </summary>
        private static string LICENSE_ROOT = "Smart Bill";
        private static string version = "2.0";
        /// <summary>
        /// RSA public key in XML key-value form, handed to ActiveLock as SoftwareCode unless the
        /// constructor is given another.
        /// </summary>
        private static string PUB_KEY = "RSA1024<RSAKeyValue><Modulus>vt1WUUJOxji5/2agdIyzZvEJb1npLNdahS59NYAdzRXYXSAjUyDhBi/6sF+AwgH4lMRuvcBej/uCBQAHrrzrSzmhJFULUwB8YS+X6fDERfuSOUWdcTHvDNUu+ZF65XkDvnTjZJk4p0asgDc/K6+QUFrIIDuBjJzBwHFSjAMMnyk=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        /// <summary>
        /// Leaves MyActiveLock null; only GetPath, LicensePath and the public lists are usable
        /// without the other constructor.
        /// </summary>
        public License()
        {

        }

        /// <summary>
        /// Order matters: every ActiveLock property, the directories and the ValidateValue handler
        /// are set before Init, which is the call that reads them. The product and version
        /// arguments also replace the shared static defaults.
        /// </summary>
        public License(string _LicenseProduct, string _Version, string _PUB_KEY, string AppPath)
        {
            LICENSE_ROOT = _LicenseProduct;
            version = _Version;
            PUB_KEY = _PUB_KEY;

            AppfilePath = GetPath(46);

            string LicFile;

            // Globals is the library's factory; NewInstance returns the interface that all later
            // calls go through.
            ActiveLock3_6NET.Globals ooo = new ActiveLock3_6NET.Globals();
            MyActiveLock = ooo.NewInstance();
            ActiveLock3_6NET._IActiveLock activeLock = MyActiveLock;

            activeLock.SoftwareName = LICENSE_ROOT;
            activeLock.SoftwareVersion = version;
            activeLock.SoftwarePassword = Convert.ToInt32("429").ToString();

            activeLock.LicenseKeyType = (IActiveLock.ALLicenseKeyTypes)0;
            activeLock.TrialType = (IActiveLock.ALTrialTypes)1;
            activeLock.TrialLength = 0;

            activeLock.TrialHideType = (IActiveLock.ALTrialHideTypes)7;
            activeLock.TrialWarning = (IActiveLock.ALTrialWarningTypes)1;
            activeLock.SoftwareCode = PUB_KEY;
            activeLock.LockType = (IActiveLock.ALLockTypes)0;

            // The auto-register path below lives in c:\temp, so the folder is created first.
            if (!Directory.Exists(@"c:\temp"))
                Directory.CreateDirectory(@"c:\temp");

            // Gives c:\temp\<name><version>.all followed by a space; LicFile is later passed by
            // ref to Init, which may change the local copy.
            LicFile = @"c:\temp\" + activeLock.SoftwareName + activeLock.SoftwareVersion + @".all ";
            activeLock.AutoRegisterKeyPath = LicFile;

            activeLock.AutoRegister = (IActiveLock.ALAutoRegisterTypes)0;
            activeLock.CheckTimeServerForClockTampering = (IActiveLock.ALTimeServerTypes)0;
            activeLock.CheckSystemFilesForClockTampering = (IActiveLock.ALSystemFilesTypes)0;
            activeLock.LicenseFileType = (IActiveLock.ALLicenseFileTypes)0;
            activeLock.KeyStoreType = (IActiveLock.LicStoreType)1;

            // create directory if does not exist
            if (!Directory.Exists(AppfilePath + @"\" + activeLock.SoftwareName + activeLock.SoftwareVersion))
                Directory.CreateDirectory(AppfilePath + @"\" + activeLock.SoftwareName + activeLock.SoftwareVersion);

            // Must match LicensePath so outside code and ActiveLock use the same key store file.
            strKeyStorePath = AppfilePath + @"\" + activeLock.SoftwareName + activeLock.SoftwareVersion + @"\" + activeLock.SoftwareName + activeLock.SoftwareVersion + @".lic ";
            activeLock.KeyStorePath = strKeyStorePath;

            // Subscribed before Init so any ValidateValue event raised during Init reaches the
            // handler.
            ActiveLockEventSink = activeLock.EventNotifier;
            ActiveLockEventSink.ValidateValue += new ActiveLockEventNotifier.ValidateValueEventHandler(ActiveLockEventSink_ValidateValue);

            activeLock.Init(AppPath, ref LicFile);
        }

        /// <summary>
        /// Fills a 260-character buffer through SHGetFolderPath and returns its text; the call's
        /// result code is not checked.
        /// </summary>
        public static string GetPath(int folder)
        {
            StringBuilder path = new StringBuilder(260);
            SHGetFolderPath(IntPtr.Zero, folder, IntPtr.Zero, 0, path);
            return path.ToString();
        }


        /// <summary>
        /// Appends one label/value row to _LicenseInfoLST.
        /// </summary>
        private void AddList(string Head, string Item)
        {
            LicenseInfo info = new LicenseInfo();
            info.Type = Head;
            info.Value = Item;
            _LicenseInfoLST.Add(info);
        }

        /// <summary>
        /// Asks ActiveLock for the installation code tied to this user. An 8-character code, e.g.
        /// "AB12CD34", is wrapped in a four-line request naming the serial, product, version and
        /// user; any other length is returned unchanged.
        /// </summary>
        private string GenerateKey(string UserName)
        {
            string InstalCode;

            InstalCode = MyActiveLock.get_InstallationCode(UserName);

            if (InstalCode.Length == 8)
                InstalCode = "You must send all of the following for authorization:" + Environment.NewLine +
                                "Serial Number: " + InstalCode + Environment.NewLine +
                                "Application Name: " + LICENSE_ROOT + " - Version " + version + Environment.NewLine +
                                "User Name: " + UserName;

            return InstalCode;
        }

        /// <summary>
        /// Keys with dashes at zero-based positions 5, 10, 15 and 20, i.e. groups of five separated
        /// by dashes, are registered with UserName; any other shape is registered with an empty
        /// user name. The single &amp; evaluates all four Substring calls, so a key shorter than 21
        /// characters throws and the method returns false. True means Register and the
        /// InitializeLicense refresh completed without throwing; the refresh result itself is not
        /// returned.
        /// </summary>
        public bool ActivateKey(string LicenseKey, string UserName)
        {
            bool Status = false;
            try
            {
                var resp = LicenseKey;
                string strUser = "";

                    if (resp.Substring(5, 1) == "-" & resp.Substring(10, 1) == "-" & resp.Substring(15, 1) == "-" & resp.Substring(20, 1) == "-")
                    {
                        strUser = UserName;
                        MyActiveLock.Register(resp, ref strUser);
                    }
                    else
                        MyActiveLock.Register(resp, ref strUser);

                InitializeLicense(UserName);

                MyActiveLock = null;
                Status = true;
                return Status;
            }
            catch (Exception)
            {
                return Status;
            }
        }


        /// <summary>
        /// ActiveLock passes the value by ref and reads back whatever the handler leaves in it,
        /// here the Encrypt output.
        /// </summary>
        private void ActiveLockEventSink_ValidateValue(ref string Value)
        {
            Value = Encrypt(ref Value);
        }

        /// <summary>
        /// Appends each character's code times 7 as decimal text. Example: "AB" gives 65*7=455 and
        /// 66*7=462, so "455462". An empty input skips the loop and returns null.
        /// </summary>
        private string Encrypt(ref string strdata)
        {
            int A, length;
            string Ret2;

            Ret2 = null;

            length = Strings.Len(strdata);

            for (A = 1; A <= length; A++)
                Ret2 = Ret2 + (Strings.Asc(Strings.Mid(strdata, A, 1))) * 7;

            return Ret2;
        }
        /// <summary>
        /// Removes the license stored under name+version at strKeyStorePath; any library exception
        /// becomes false.
        /// </summary>
        public bool KillLicense()
        {
            try
            {
                MyActiveLock.KillLicense(MyActiveLock.SoftwareName + MyActiveLock.SoftwareVersion, strKeyStorePath);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Returns false instead of throwing when ActiveLock reports an error.
        /// </summary>
        public bool KillTrial()
        {
            try
            {
                MyActiveLock.KillTrial();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Returns true only if both ResetTrial calls complete without throwing.
        /// </summary>
        public bool ResetTrial()
        {
            try
            {
                MyActiveLock.ResetTrial();
                MyActiveLock.ResetTrial();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Acquire fills twelve strings by ref. A non-empty status means the product is not
        /// activated: the result carries Status false, the status text and an installation code,
        /// and the list gets only the trial counters. An empty status means activated: the list and
        /// _LicenseDetails are filled from the remaining values and the decoded extra data. Library
        /// errors become one of several fixed messages in the catch block.
        /// </summary>
        public ReturnLicense InitializeLicense(string UserName)
        {
            ReturnLicense returnVal = new ReturnLicense();

            try
            {
                _LicenseInfoLST.Clear();
                _LicenseDetails = new LicenseInfoDetails();

                AddList("Software", MyActiveLock.SoftwareName);
                AddList("Version", MyActiveLock.SoftwareVersion);

                _LicenseDetails.Software = MyActiveLock.SoftwareName;
                _LicenseDetails.Version = MyActiveLock.SoftwareVersion;

                string status = "";
                string remainingTrialDays = "";
                string remainingTrialRuns = "";
                string totalDays = "";
                string totalRuns = "";
                string usedDays = "";
                string expirationDate = "";
                string user = "";
                string ext1 = "";
                string multiUser = "";
                string maxInstall = "";
                string type = "";

                MyActiveLock.Acquire(ref status, ref remainingTrialDays, ref remainingTrialRuns, ref totalDays, ref totalRuns, ref usedDays, ref expirationDate, ref user, ref ext1, ref multiUser, ref maxInstall, ref type);

                // On this path only Software and Version are set in _LicenseDetails.
                if (status != "")
                {
                    string[] arrStatus = status.Split('.');

                    FunctionalitiesEnabled = true;
                    // A non-numeric counter string throws FormatException here, which lands in the
                    // generic catch branch with no activation code.
                    int TrialDays = Convert.ToInt32(remainingTrialDays);
                    int TrialRuns = Convert.ToInt32(remainingTrialRuns);
                    int LicenseDays = Convert.ToInt32(totalDays);
                    int LicenseRuns = Convert.ToInt32(totalDays);
                    AddList("Remaining Trial Days", remainingTrialDays);
                    AddList("Remaining Trial Runs", remainingTrialRuns);
                    AddList("Total Days", totalDays);
                    AddList("Total Runs", totalDays);

                    returnVal.Status = false;
                    returnVal.ActivationCode = GenerateKey(UserName);
                    returnVal.Description = status;

                    return returnVal;
                }

                returnVal.Status = true;
                returnVal.ActivationCode = "";
                returnVal.Description = "Activated";

                AddList("Used Days", usedDays);
                _LicenseDetails.UsedDays = usedDays;

                string shortdate = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                string shorttime = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern;

                AddList("Expiry Date", expirationDate);
                // Parsed with the current culture; an unparseable date throws and ends in the
                // generic catch branch.
                _LicenseDetails.ExpiryDate = Convert.ToDateTime(expirationDate);

                // Only the text before the first '&' is shown; a name without '&' is kept whole.
                string[] arrUser = user.Split('&');
                AddList("User", arrUser[0]);
                _LicenseDetails.User = arrUser[0];

                // Exact, case-sensitive match; any other value counts as single user.
                if (multiUser == "MultiUser")
                {
                    AddList("License", "Networked");
                    _LicenseDetails.License = "Networked";
                }
                else
                {
                    AddList("License", "Single User");
                    _LicenseDetails.License = "Single User";
                }

                AddList("MaxCount", maxInstall);
                _LicenseDetails.MaxCount = maxInstall;

                string Ltype = "";
                // Unrecognised type names leave the label empty.
                if (type == "allicTimeLocked")
                    Ltype = "Time Limited";
                else if (type == "allicPeriodic")
                    Ltype = "Periodic";
                else if (type == "allicPermanent")
                    Ltype = "Permanent";

                AddList("Type", Ltype);
                _LicenseDetails.Type = Ltype;

                GatewayDecoder.GatewayLicense gatewayLicense;
                // The extension string carries the gateway settings for SMS, email and WA plus
                // product code and slave count, copied field by field below.
                gatewayLicense = GatewayDecoder.StringCompressor.DecompressString(ext1);

                _LicenseDetails.SMS_Active = gatewayLicense.SMS_Active;
                _LicenseDetails.SMS_DailyCount = gatewayLicense.SMS_DailyCount;
                _LicenseDetails.SMS_TotalCount = gatewayLicense.SMS_TotalCount;
                _LicenseDetails.SMS_End = gatewayLicense.SMS_End;
                _LicenseDetails.SMS_Start = gatewayLicense.SMS_Start;

                _LicenseDetails.Email_Active = gatewayLicense.Email_Active;
                _LicenseDetails.Email_DailyCount = gatewayLicense.Email_DailyCount;
                _LicenseDetails.Email_TotalCount = gatewayLicense.Email_TotalCount;
                _LicenseDetails.Email_End = gatewayLicense.Email_End;
                _LicenseDetails.Email_Start = gatewayLicense.Email_Start;

                _LicenseDetails.WA_Active = gatewayLicense.WA_Active;
                _LicenseDetails.WA_DailyCount = gatewayLicense.WA_DailyCount;
                _LicenseDetails.WA_TotalCount = gatewayLicense.WA_TotalCount;
                _LicenseDetails.WA_End = gatewayLicense.WA_End;
                _LicenseDetails.WA_Start = gatewayLicense.WA_Start;

                _LicenseDetails.ProductCode = gatewayLicense.ProductCode;
                _LicenseDetails.NoOfSlave = gatewayLicense.NoOfSlave;


                // Adds a row for each public property of the decoded object, with null values
                // shown as empty text; row order follows reflection order, not the order above.
                var properties = gatewayLicense.GetType().GetProperties();

                foreach (var property in properties)
                {
                    string propertyName = property.Name;
                    string propertyValue = string.Empty;

                    if (property.GetValue(gatewayLicense) != null)
                    {
                        propertyValue = property.GetValue(gatewayLicense).ToString();
                    }

                    AddList(propertyName, propertyValue);
                }

                returnVal.MoreInfo = gatewayLicense;
                FunctionalitiesEnabled = true;
                return returnVal;
            }
            catch (Exception EX)
            {
                ErrorLog(EX.Message);

                if (EX.Message.Contains("No valid license"))
                {
                    returnVal.Status = false;
                    returnVal.ActivationCode = GenerateKey(UserName);
                    returnVal.Description = "No valid license";
                    return returnVal;
                }
                else if (EX.Message.Contains("License expired"))
                {
                    returnVal.Status = false;
                    returnVal.ActivationCode = GenerateKey(UserName);
                    returnVal.Description = "License Expired Please Contact Admin for renewel";
                    return returnVal;
                }
                else if (EX.Message.Contains("license has expired"))
                {
                    returnVal.Status = false;
                    returnVal.ActivationCode = GenerateKey(UserName);
                    returnVal.Description = "License Expired Please Contact Admin for renewel";
                    return returnVal;
                }
                else if (EX.Message.Contains("License invalid"))
                {
                    returnVal.Status = false;
                    returnVal.ActivationCode = GenerateKey(UserName);
                    returnVal.Description = "License invalid Please Contact Administrator";
                    return returnVal;
                }
                else
                {
                    returnVal.Status = false;
                    returnVal.ActivationCode = "";
                    returnVal.Description = "Issue in License Contact Administrator";
                    ErrorLog(EX.Message);
                    return returnVal;
                }
            }
        }

        /// <summary>
        /// Appends a start/message/end block, with the local time, to LicenseError.txt in the
        /// application base directory, creating the file on first use.
        /// </summary>
        private void ErrorLog(string ErrorMsg)
        {
            string curDocDir1 = AppDomain.CurrentDomain.BaseDirectory;
            curDocDir1 = curDocDir1 + @"\LicenseError.txt";

            if (!System.IO.File.Exists(curDocDir1))
            {
                System.IO.File.Create(curDocDir1).Dispose();
            }

            using (StreamWriter sw = System.IO.File.AppendText(curDocDir1))
            {
                sw.WriteLine("===========Start============= " + DateTime.Now);
                sw.WriteLine("Error Message : " + ErrorMsg);
                sw.WriteLine("===========End============= ");
            }
        }
    }

    /// <summary>
    /// Status is true only on the activated path; MoreInfo is set only there, and ActivationCode is
    /// filled for the not-activated and recognised error cases.
    /// </summary>
    public class ReturnLicense
    {
        public bool Status { get; set; }

        public string Description { get; set; }

        public string ActivationCode { get; set; }

        public GatewayDecoder.GatewayLicense MoreInfo { get; set; }
    }

    /// <summary>
    /// One display row: Type holds the label, Value the text.
    /// </summary>
    public class LicenseInfo
    {
        public string Type { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// Typed copy of the activated license; the gateway fields come from the decoded extension
    /// data.
    /// </summary>
    public class LicenseInfoDetails
    {
        public string Software { get; set; }
        public string Version { get; set; }
        public string UsedDays { get; set; }
        public DateTime ExpiryDate { get; set; }
        public string User { get; set; }
        public string RegLevel { get; set; }
        public string License { get; set; }
        public string MaxCount { get; set; }
        public string Type { get; set; }

        public string ProductCode { get; set; }
        public decimal NoOfSlave { get; set; }

        public bool SMS_Active { get; set; }
        public DateTime SMS_Start { get; set; }
        public DateTime SMS_End { get; set; }
        public decimal SMS_DailyCount { get; set; }
        public decimal SMS_TotalCount { get; set; }

        public bool WA_Active { get; set; }
        public DateTime WA_Start { get; set; }
        public DateTime WA_End { get; set; }
        public decimal WA_DailyCount { get; set; }
        public decimal WA_TotalCount { get; set; }

        public bool Email_Active { get; set; }
        public DateTime Email_Start { get; set; }
        public DateTime Email_End { get; set; }
        public decimal Email_DailyCount { get; set; }
        public decimal Email_TotalCount { get; set; }
    }

}
