namespace WindowsSyranexInstaller.src.com.SyranexCorp.InstallerConfigXml
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using WindowsSyranexInstaller.src.com.SyranexCorp.Logging;

    /// <summary>
    /// Reads the installer config: one DriverOption element per option, named by its name
    /// attribute, whose child elements hold the option's values (DriverName, DriverDir, InfFile,
    /// RequiresWinUSB, ...).
    /// </summary>
    public class InstallerConfig
    {
        private XElement root = new XElement("InstallerConfig");
        private XElement selectedDriver;

        public bool ReadConfigFile(string path, ILogger logger)
        {
            try
            {
                root = XDocument.Load(path).Root;
                return true;
            }
            catch (Exception ex)
            {
                logger.Log(LogLevel.Critical, "Cannot read installer config [" + path + "]: " + ex.Message);
                return false;
            }
        }

        public List<string> GetDriverOptions()
        {
            return root.Elements("DriverOption").Select(option => (string)option.Attribute("name")).ToList();
        }

        public void SelectDriverConfig(string option)
        {
            selectedDriver = root.Elements("DriverOption").FirstOrDefault(o => (string)o.Attribute("name") == option);
        }

        public string GetSelectedDriver()
        {
            return GetDriverConfigStringValue("DriverName");
        }

        /// <summary>
        /// The selected option's text for a key; null when no option is selected or it lacks the key.
        /// </summary>
        public string GetDriverConfigStringValue(string key)
        {
            return (string)selectedDriver?.Element(key);
        }
    }
}
