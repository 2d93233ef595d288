/*
 * Wraps pnputil.exe from the Windows system folder as static helpers built on CmdUtil. Each helper
 * formats a quoted executable path and an argument string, runs them through CmdUtil and treats a
 * result of 0 as success. The enumeration helper instead captures the tool's text output and
 * parses it into DriverStoreInfo records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WindowsSyranexInstaller.src.com.SyranexCorp.Logging;
using com.Microsoft.Windows;
using DriverInstallElevatedProcess.Utility;

namespace DriverInstallElevatedProcess
{
    class PnpUtil : CmdUtil
    {
        #region Driver Management Methods

        /// <summary>
        /// One driver store entry, read from seven consecutive lines of /enum-drivers output in
        /// this field order.
        /// </summary>
        public struct DriverStoreInfo
        {
            public string PublishedName;
            public string OriginalName;
            public string ProviderName;
            public string ClassName;
            public string ClassGUID;
            public string DriverVersion;
            public string SignerName;
        }

        #endregion

        #region Driver Management Functions

        // Removes one instance of a device in the device tree
        public static bool RemovePnPDevice(string instanceId, ILogger logger = null)
        {
            // The path is wrapped in quotes so a Windows folder with spaces still forms one
            // argument.
            string executable = string.Format(@"""{0}\{1}\{2}""", CmdUtil.windowsDir, CmdUtil.systemFolder, PnpUtil.exeName);
            string parameters = string.Format(@"/remove-device ""{0}""", StripQuotes(instanceId));

            return (CmdUtil.runCommand(executable, parameters, logger) == 0);
        }

        protected const string exeName = @"pnputil.exe";

        // Removes driver from the driver store
        public static bool RemoveDriverFromDriverStore(string oemFilename, ILogger logger = null)
        {
            string executable = string.Format(@"""{0}\{1}\{2}""", CmdUtil.windowsDir, CmdUtil.systemFolder, PnpUtil.exeName);
            // /uninstall also removes the package from devices using it, and /force deletes it
            // even while in use.
            string parameters = string.Format(@"/delete-driver ""{0}"" /uninstall /force", StripQuotes(oemFilename));

            return (runCommand(executable, parameters, logger) == 0);
        }

        // Add driver to the driver store
        public static bool AddDriverToDriverStore(string infFilePath, ILogger logger = null)
        {
            string executable = string.Format(@"""{0}\{1}\{2}""", CmdUtil.windowsDir, CmdUtil.systemFolder, PnpUtil.exeName);
            // The INF name is resolved against the executable folder, so sub\x.inf becomes
            // "<executable folder>\sub\x.inf".
            string parameters = string.Format(@"-a ""{0}\{1}""", WindowsProxy.GetSystemProxy().GetExecutablePath(), StripQuotes(infFilePath));

            return (runCommand(executable, parameters, logger) == 0);
        }

        // Keeps a value inside its quoted command line argument
        static string StripQuotes(string value)
        {
            // A null value comes back as null; otherwise every double quote is dropped, so a"b
            // becomes ab.
            return value == null ? value : value.Replace("\"", string.Empty);
        }

        // Get list of oem inf files in Driver Store
        public static List<DriverStoreInfo> EnumDriversFromDriverStore(ILogger logger = null)
        {
            List<DriverStoreInfo> driverStoreList = new List<DriverStoreInfo>();

            string executable = string.Format(@"""{0}\{1}\{2}""", CmdUtil.windowsDir, CmdUtil.systemFolder, PnpUtil.exeName);
            string parameters = @"/enum-drivers";
            string commandOutput = getCommandOutput(executable, parameters, logger);

            // Empty or null output yields an empty list, never null.
            if (string.IsNullOrEmpty(commandOutput)) return driverStoreList;

            // Splitting on \n leaves any \r at the line ends; the Trim calls below remove it.
            string[] outputSplit = commandOutput.Split('\n');

            // Parse for OEM INF Files (ex: oem0.inf)
            for (int i = 0; i < outputSplit.Length; i++)
            {
                // When we find the first publish tag, attempt to parse this driver out
                if (outputSplit[i].Contains("Published Name:"))
                {
                    try
                    {
                        DriverStoreInfo storeInfo = new DriverStoreInfo();
                        // Each value is the text between the first and second colon, trimmed, so
                        // "Published Name:   oem12.inf" gives oem12.inf. The six following lines
                        // are read by fixed offset, so the tool's field order must match the
                        // struct's.
                        storeInfo.PublishedName = outputSplit[i].Split(':')[1].Trim();
                        storeInfo.OriginalName = outputSplit[i + 1].Split(':')[1].Trim();
                        storeInfo.ProviderName = outputSplit[i + 2].Split(':')[1].Trim();
                        storeInfo.ClassName = outputSplit[i + 3].Split(':')[1].Trim();
                        storeInfo.ClassGUID = outputSplit[i + 4].Split(':')[1].Trim();
                        storeInfo.DriverVersion = outputSplit[i + 5].Split(':')[1].Trim();
                        storeInfo.SignerName = outputSplit[i + 6].Split(':')[1].Trim();
                        i += 6; // Skip the lines we just hit
                        driverStoreList.Add(storeInfo);
                    }
                    catch (Exception e)
                    {
                        // A block cut short at the end of the output throws
                        // IndexOutOfRangeException. It is logged when a logger is given, the entry
                        // is dropped, and scanning goes on from the next line.
                        if (logger != null)
                        {
                            logger.Log(LogLevel.FiftyFive, e.Message);
                        }
                    }
                }
            }

            return driverStoreList;
        }

        #endregion
    }
}
