/*
 * Answers installer environment questions: Program Files paths, process and system bitness,
 * whether a registry key exists in the 32-bit or 64-bit view, and installed product versions.
 * Versions come either from Windows Installer through the MSI imports, keyed by an upgrade code,
 * or from bundle entries under the WOW6432Node Uninstall registry key. A J7300 driver version
 * found by the bundle scan is cached in j7300VersionFound, so later GetInstalledJ7300DriverVersion
 * calls skip the scan. Lookup failures in the version methods come back as null.
 */
namespace WindowsServices
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Microsoft.Win32;
    using System.Security.Cryptography;
    using System.Runtime.InteropServices;
    using WindowsSyranexInstaller.src.com.SyranexCorp.Logging;

    public class EnvironmentManager : IEnvironmentManager
    {
        private const string BonjourKey = @"SOFTWARE\Apple Inc.\Bonjour";
        /// <summary>
        /// Upgrade codes identify a product family across its versions; GetMsiValue and
        /// GetInstalledDriverBundleVersion look products up by them.
        /// </summary>
        private const string SyranexPrintUtilityUpgradeCode = "{E939FEA0-92A5-47C2-81A7-96E3A110FB71}";
        private const string SyranexCommunicationServiceUpgradeCode = "{48075ebf-66fd-464e-9f87-340e217a69b4}";
        private const string J7300DriverUpgradeCode = "{6545D604-C00B-41A3-85CF-6A2D37214F79}";
        /// <summary>
        /// Set only when GetInstalledDriverBundleVersion runs with J7300DriverUpgradeCode and finds
        /// a matching entry, and then holds null if BundleVersion failed to parse. Once it is
        /// non-null it is never refreshed for this instance.
        /// </summary>
        private Version j7300VersionFound;
        private ILogger logger;


        /// <summary>
        /// Constructor
        /// </summary>
        public EnvironmentManager(ILogger logger)
        {
            this.logger = logger;
        }

        public string ProgramFilesPath
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles); }
        }

        public string ProgramFilesX86Path
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86); }
        }

        public bool Is64BitProcess
        {
            get { return Environment.Is64BitProcess; }
        }

        public bool Is64BitOperatingSystem
        {
            get { return Environment.Is64BitOperatingSystem; }
        }

        /// <summary>
        /// Check if the Bonjour key exists
        /// </summary>
        public bool IsBonjourInstalled
        {
            get
            {
                // Bonjour should install as 32 bit environment normally, but
                // try both views in case it installed as 64 bit registry even
                // on a 32 bit system
                return AnyLocalMachineKeyExists(RegistryView.Registry32, new[] { BonjourKey })
                    || AnyLocalMachineKeyExists(RegistryView.Registry64, new[] { BonjourKey });
            }
        }

        /// <summary>
        /// Checks the Local Machine RegistryHive for any of the specified subkeys
        /// </summary>
        /// <param name="registryView"></param>
        /// <param name="keyNames">One or more subkey paths, e.g. "SOFTWARE\Apple Inc.\Bonjour"</param>
        /// <returns>True if any of the specified subkeys exist, otherwise false.</returns>
        private bool AnyLocalMachineKeyExists(RegistryView registryView, IEnumerable<string> keyNames)
        {
            // Every name is checked, even after a match, and an empty keyNames gives false.
            // OpenSubKey returns null for a missing key, which counts as absent.
            var localMachineKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView);
            var result = false;
            foreach (var kn in keyNames)
            {
                using (var key = localMachineKey.OpenSubKey(kn))
                {
                    if (key != null)
                    {
                        key.Close();
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Takes the first product (index 0) related to upgradeCode, where a return of 0 means
        /// success, then reads property varName into a 512-character buffer. It returns null when
        /// no related product is found; otherwise the text left in the buffer is returned as is.
        /// </summary>
        private string GetMsiValue(string varName, string upgradeCode)
        {
            //We start with an empty string
            StringBuilder productCode = new StringBuilder(39); //39 bytes is the length of a string representation of a GUID

            //This quickly gets the productcode of a program in the installer class (all MSIs have upgradecode)
            if (MSI.MsiEnumRelatedProducts(upgradeCode, 0, 0, productCode) == 0)
            {
                //Setting the length property so we can keep track after moving for the memory location.
                Int32 valueLength = 512;

                StringBuilder propertyValue = new StringBuilder(valueLength);

                MSI.MsiGetProductInfo(productCode.ToString(), varName, propertyValue, ref valueLength);

                return propertyValue.ToString();
            }

            return null;

        }

        public Version GetInstalledSyranexPrintUtilityVersion()
        {
            Version result;
            // TryParse fails on null, on empty text or on a lone number such as "5", and any
            // failure gives null; "2.3.1" parses to major 2, minor 3, build 1.
            bool res = Version.TryParse(GetMsiValue("VersionString", SyranexPrintUtilityUpgradeCode), out result);
            if (!res)
                return null;
            return result;
        }

        public Version GetInstalledSyranexCommunicationServiceVersion()
        {
            Version result;
            bool res = Version.TryParse(GetMsiValue("VersionString", SyranexCommunicationServiceUpgradeCode), out result);
            if (!res)
                return null;
            return result;
        }

        public Version GetInstalledDriverBundleVersion(string bundleUpgradeCode)
        {
            // A null or empty code returns null without touching the registry or the cache.
            if(string.IsNullOrEmpty(bundleUpgradeCode)) {
                return null;
            }
            logger.Log(LogLevel.Verbose, "Attempting to open Uninstall Subkey...");
            RegistryKey uninstallKey;
            try
            {
                // Only the WOW6432Node Uninstall key is read, where 32-bit installers record
                // entries on 64-bit Windows.
                using (uninstallKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall", false))
                {
                    foreach (string subkeyName in uninstallKey.GetSubKeyNames())
                    {
                        logger.Log(LogLevel.Verbose, "Subkey: " + subkeyName);
                        using (RegistryKey subkey = uninstallKey.OpenSubKey(subkeyName, false))
                        {
                            // BundleUpgradeCode is read as a multi-string. When the value is
                            // absent, the default "notFound" is a plain string, so the as-cast
                            // gives null and the entry is skipped. Only the first element is
                            // compared, ignoring case.
                            string[] upgradeCode = subkey.GetValue("BundleUpgradeCode", "notFound") as string[];

                            if (upgradeCode != null) {
                                if (upgradeCode.Length != 0)
                                {
                                    logger.Log(LogLevel.Verbose,"In GetInstalledDriverBundleVersion: upgradeCode: " + upgradeCode[0]);
                                    if (String.Equals(upgradeCode[0], bundleUpgradeCode, StringComparison.OrdinalIgnoreCase))
                                    {
                                        logger.Log(LogLevel.Verbose, "Detected matching driver bundle install");
                                        string bundleVersion = subkey.GetValue("BundleVersion", "notFound") as string;
                                        if (bundleVersion != null) {
                                            if (bundleVersion != "notFound")
                                            {
                                                logger.Log(LogLevel.Verbose, "BundleVersion Found! bundleVersion: "+bundleVersion);

                                                Version result;
                                                // A BundleVersion that fails to parse still ends the
                                                // search and returns null.
                                                Version.TryParse(bundleVersion, out result);
                                                if (String.Equals(bundleUpgradeCode, J7300DriverUpgradeCode, StringComparison.OrdinalIgnoreCase))
                                                {
                                                    j7300VersionFound = result;
                                                }
                                                return result;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a missing Uninstall key or subkey, is logged at Verbose
                // level and ends the scan with null.
                logger.Log(LogLevel.Verbose, "Exception Caught: "+ex.Message);
            }

            return null;

        }

        public Version GetInstalledJ7300DriverVersion()
        {
            // When the cache is null, including after a failed parse, the registry is scanned
            // again.
            if (j7300VersionFound != null)
                return j7300VersionFound;
            return GetInstalledDriverBundleVersion(J7300DriverUpgradeCode); 
        }

        public string SyranexPrintUtilityInstallPath()
        {
            // Gives null when no product related to the upgrade code is installed.
            return GetMsiValue("InstallLocation", SyranexPrintUtilityUpgradeCode);
        }
    }
}
