/*
 * Holds the name of a per-user GUID file and builds a folder path under the machine-wide common
 * application data folder. It also grants the current Windows user Modify rights on a given file.
 * The methods share no state and need no call order.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Principal;

namespace WindowsServices
{
    public class AnalyticsProxy
    {
        public static String GuidFileName = "UserGuid.txt";

        public static string GetNextGenProgramDataPath()
        {
            // Only builds the path and does not create the folder.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Syranex Corp\NextGen Driver");
        }

        /// <summary>
        /// Add the windows user to the specified files permissions
        /// </summary>
        /// <param name="filePath"></param>
        public static void AddUserToFilePermissions(string filePath)
        {
            // The rule is added to the security read from the file and takes effect only when
            // written back by SetAccessControl; nothing here catches failures, so they reach the
            // caller.
            FileSecurity fSecurity = File.GetAccessControl(filePath);
            fSecurity.AddAccessRule(new FileSystemAccessRule(WindowsIdentity.GetCurrent().Name, FileSystemRights.Modify, AccessControlType.Allow));
            File.SetAccessControl(filePath, fSecurity);
        }
    }
}
