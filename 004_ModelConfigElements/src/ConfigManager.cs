/*
 * Answers feature questions against a model's configuration by reading the property dictionary
 * that ModelConfig.GetProperties returned when the manager was built. DoesSupport turns a single
 * value into a yes or no based on its type. FirmwareSupported pairs a support-mode property with a
 * minimum-version string and hands both to DoesFirmwareSupportFeature, which compares dotted
 * version numbers only in CheckVersion mode. A missing key or an unexpected value type gives false
 * rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ModelConfigElements
{
    public class ConfigManager
    {
        private ModelConfig modelConfig;
        /// <summary>
        /// Filled once in the constructor; DoesSupport and FirmwareSupported read only this
        /// dictionary, never modelConfig directly.
        /// </summary>
        private Dictionary<string, object> modelConfigProperties;

        public ConfigManager(ModelConfig modelConfig)
        {
            this.modelConfig = modelConfig;
            this.modelConfigProperties = modelConfig.GetProperties();
        }

        public bool DoesSupport(string featureKeyName)
        {
            // If the key exists, set doesSupport based on value.
            if (modelConfigProperties.ContainsKey(featureKeyName))
            {
                var value = modelConfigProperties[featureKeyName];

                // The value's type decides the answer: a string never counts as support and a bool
                // is taken as it is. Enums and ints count only when above zero, so an int of 3
                // gives true while 0 or -1 gives false. Any other type gives false.
                if (value is string)
                {
                    return false;
                }
                if (value is bool)
                {
                    return (bool)value;
                }
                if (value is Enum)
                {
                    return Convert.ToInt32(value) > 0;
                }
                if (value is int)
                {
                    return (int)value > 0;
                }

                return false;
            }

            // The key does not exist.
            // return false for going inside of conditional.
            return false;
        }

        public bool FirmwareSupported(string featureName, string currentVersion, string supportedVersionFeatureName)
        {
            // Both keys must be present, and they must hold a support enum and a string
            // respectively; otherwise the answer is false.
            if (modelConfigProperties.ContainsKey(featureName) && modelConfigProperties.ContainsKey(supportedVersionFeatureName))
            {
                if ((modelConfigProperties[featureName] is ModelConfig.ENUM_FIRMWARE_FEATURE_SUPPORT) &&
                    (modelConfigProperties[supportedVersionFeatureName] is string))
                {
                    ModelConfig.ENUM_FIRMWARE_FEATURE_SUPPORT featureSupport = (ModelConfig.ENUM_FIRMWARE_FEATURE_SUPPORT)(modelConfigProperties[featureName]);

                    string minimumSupportedVersion = (string)(modelConfigProperties[supportedVersionFeatureName]);

                    return DoesFirmwareSupportFeature(featureSupport, currentVersion, minimumSupportedVersion);
                }
            }

            return false;
        }

        public static bool DoesFirmwareSupportFeature(ModelConfig.ENUM_FIRMWARE_FEATURE_SUPPORT featureSupport, string currentVersion, string minimumSupportedVersion)
        {
            // Only CheckVersion looks at the version strings; any value other than the three named
            // modes counts as unsupported.
            if (featureSupport == ModelConfig.ENUM_FIRMWARE_FEATURE_SUPPORT.CheckVersion)
            {
               return IsVersionSupported(minimumSupportedVersion, currentVersion);
            }
            else if (featureSupport == ModelConfig.ENUM_FIRMWARE_FEATURE_SUPPORT.NoSupport)
            {
                return false;
            }
            else if (featureSupport == ModelConfig.ENUM_FIRMWARE_FEATURE_SUPPORT.FullSupport)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private static bool IsVersionSupported(string minimumSupportedVersion, string currentVersion)
        {
            if (string.IsNullOrEmpty(minimumSupportedVersion))
            {
                return true; // No minimum version specified, so all versions are supported.
            }

            if (string.IsNullOrEmpty(currentVersion))
            {
                return false; // No current version specified, so the version is not supported.
            }

            bool isSupported = false;

            // Split the versions into parts using the dot as the delimiter.
            string[] minVersionParts = minimumSupportedVersion.Split('.');
            string[] currentVersionParts = currentVersion.Split('.');

            // Find the longest length so that we won't miss any version numbers.
            int length = Math.Max(minVersionParts.Length, currentVersionParts.Length);

            // Create int arrays.
            int[] minVersionNumbers = new int[length];
            int[] currentVersionNumbers = new int[length];
            
            // Populate the int arrays
            for (int i = 0; i < length; i++)
            {
                minVersionNumbers[i] = 0;
                currentVersionNumbers[i] = 0;
            }

            for (int i = 0; i < length; i++)
            {
                // A part that is not an integer, such as "beta", stays 0.
                if ((minVersionParts.Length > i) && int.TryParse(minVersionParts[i], out int minValue))
                {
                    minVersionNumbers[i] = minValue;
                }

                if ((currentVersionParts.Length > i) && int.TryParse(currentVersionParts[i], out int currValue))
                {
                    currentVersionNumbers[i] = currValue;
                }
            }

            // check each index.
            for (int i = 0; i < length; i++)
            {
                if (currentVersionNumbers[i] > minVersionNumbers[i])
                {
                    isSupported = true;
                    break;  
                }
                else if (currentVersionNumbers[i] < minVersionNumbers[i])
                {
                    isSupported = false;
                    break;  
                }
                else if ((currentVersionNumbers[i] == minVersionNumbers[i]) && (i == length - 1))
                {
                    isSupported = true;  // Equal with index at the end
                    break;  
                }
            }

            return isSupported;
        }
    }
}
