// STAND-IN for the ActiveLock3_6NET licence library, which cannot be had here. It always refuses:
// Acquire reports that there is no valid licence, Register, KillLicense, KillTrial and ResetTrial
// fail, and no key is ever made or accepted. The installation code is computed from the software
// name, version and user so that a user could ask for a key. It is not the real library.
using System;
using System.Security.Cryptography;
using System.Text;

namespace ActiveLock3_6NET
{
    /// <summary>The option types of the licence object; the program sets them by number.</summary>
    public interface IActiveLock
    {
        /// <summary>
        /// These enums have no members, unlike the library's, so the numbers the program casts to
        /// them carry no names here.
        /// </summary>
        enum ALLicenseKeyTypes { }
        enum ALTrialTypes { }
        enum ALTrialHideTypes { }
        enum ALTrialWarningTypes { }
        enum ALLockTypes { }
        enum ALAutoRegisterTypes { }
        enum ALTimeServerTypes { }
        enum ALSystemFilesTypes { }
        enum ALLicenseFileTypes { }
        enum LicStoreType { }
    }

    public class ActiveLockEventNotifier
    {
        public delegate void ValidateValueEventHandler(ref string Value);

#pragma warning disable CS0067 // the refusing stand-in never validates a value
        public event ValidateValueEventHandler ValidateValue;
#pragma warning restore CS0067
    }

    public interface _IActiveLock
    {
        string SoftwareName { get; set; }
        string SoftwareVersion { get; set; }
        string SoftwarePassword { get; set; }
        string SoftwareCode { get; set; }
        IActiveLock.ALLicenseKeyTypes LicenseKeyType { get; set; }
        IActiveLock.ALTrialTypes TrialType { get; set; }
        int TrialLength { get; set; }
        IActiveLock.ALTrialHideTypes TrialHideType { get; set; }
        IActiveLock.ALTrialWarningTypes TrialWarning { get; set; }
        IActiveLock.ALLockTypes LockType { get; set; }
        string AutoRegisterKeyPath { get; set; }
        IActiveLock.ALAutoRegisterTypes AutoRegister { get; set; }
        IActiveLock.ALTimeServerTypes CheckTimeServerForClockTampering { get; set; }
        IActiveLock.ALSystemFilesTypes CheckSystemFilesForClockTampering { get; set; }
        IActiveLock.ALLicenseFileTypes LicenseFileType { get; set; }
        IActiveLock.LicStoreType KeyStoreType { get; set; }
        string KeyStorePath { get; set; }
        ActiveLockEventNotifier EventNotifier { get; }

        void Init(string AppPath, ref string AutoLicString);
        string get_InstallationCode(string User);
        void Acquire(ref string Status, ref string RemainingTrialDays, ref string RemainingTrialRuns, ref string TotalDays,
            ref string TotalRuns, ref string UsedDays, ref string ExpirationDate, ref string User,
            ref string Extension, ref string MultiUser, ref string MaxInstall, ref string LicenseType);
        void Register(string LibKey, ref string User);
        void KillLicense(string SoftwareNameAndVersion, string LibKeyPath);
        void KillTrial();
        void ResetTrial();
    }

    public class Globals
    {
        public _IActiveLock NewInstance()
        {
            return new RefusingLicence();
        }
    }

    internal class RefusingLicence : _IActiveLock
    {
        public string SoftwareName { get; set; } = "";
        public string SoftwareVersion { get; set; } = "";
        public string SoftwarePassword { get; set; } = "";
        public string SoftwareCode { get; set; } = "";
        public IActiveLock.ALLicenseKeyTypes LicenseKeyType { get; set; }
        public IActiveLock.ALTrialTypes TrialType { get; set; }
        public int TrialLength { get; set; }
        public IActiveLock.ALTrialHideTypes TrialHideType { get; set; }
        public IActiveLock.ALTrialWarningTypes TrialWarning { get; set; }
        public IActiveLock.ALLockTypes LockType { get; set; }
        public string AutoRegisterKeyPath { get; set; } = "";
        public IActiveLock.ALAutoRegisterTypes AutoRegister { get; set; }
        public IActiveLock.ALTimeServerTypes CheckTimeServerForClockTampering { get; set; }
        public IActiveLock.ALSystemFilesTypes CheckSystemFilesForClockTampering { get; set; }
        public IActiveLock.ALLicenseFileTypes LicenseFileType { get; set; }
        public IActiveLock.LicStoreType KeyStoreType { get; set; }
        public string KeyStorePath { get; set; } = "";
        public ActiveLockEventNotifier EventNotifier { get; } = new ActiveLockEventNotifier();

        public void Init(string AppPath, ref string AutoLicString)
        {
        }

        /// <summary>Eight hex digits derived from the software name, version and user.</summary>
        public string get_InstallationCode(string User)
        {
            // The library builds this code from the machine according to LockType. Here only name,
            // version and user count, so every machine gives the same code.
            using (SHA1 sha = SHA1.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(SoftwareName + "|" + SoftwareVersion + "|" + User));
                return BitConverter.ToString(hash, 0, 4).Replace("-", "");
            }
        }

        public void Acquire(ref string Status, ref string RemainingTrialDays, ref string RemainingTrialRuns, ref string TotalDays,
            ref string TotalRuns, ref string UsedDays, ref string ExpirationDate, ref string User,
            ref string Extension, ref string MultiUser, ref string MaxInstall, ref string LicenseType)
        {
            throw new InvalidOperationException("No valid license");
        }

        public void Register(string LibKey, ref string User)
        {
            throw new InvalidOperationException("License invalid");
        }

        public void KillLicense(string SoftwareNameAndVersion, string LibKeyPath)
        {
            throw new InvalidOperationException("No valid license");
        }

        public void KillTrial()
        {
            throw new InvalidOperationException("No trial");
        }

        public void ResetTrial()
        {
            throw new InvalidOperationException("No trial");
        }
    }
}
