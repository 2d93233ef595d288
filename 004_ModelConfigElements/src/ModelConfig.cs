/*
 * Holds one printer model's configuration as nullable properties with built-in defaults, each of
 * which can be serialized as a data contract. Derived classes set the values through protected
 * setters. GetProperties turns the runtime object into a name-to-value dictionary that leaves out
 * InstallerOnly members, and Equals compares two configs through those dictionaries. After
 * deserialization, OnDeserialized replaces every null property with the value that a newly built
 * instance of the same runtime type carries. GetEnums reports the enum types nested in this base
 * class.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace ModelConfigElements
{
    [DataContract]
    public abstract class ModelConfig
    {
        /// <summary>
        /// Each Key constant's text equals the name of one property below (KeyPCLPort holds
        /// "DEFAULT_PRINTER_PDL_PORT", the name of that property), so a constant can index the
        /// GetProperties dictionary; go by the string, not the constant's own name. Renaming a
        /// property without updating its constant breaks that match.
        /// </summary>
        public const string KeyModel = "COMPILED_MODEL";
        public const string KeyModelName = "DEFAULT_PRINTER_MODEL";
        public const string KeyModelHint = "DEFAULT_MODEL_HINT";
        public const string KeyDriverVer = "DRIVER_VERSION";
        public const string KeyContinuousOrientation = "NATIVE_CONTINUOUS_ORIENTATION";
        public const string KeyDieCutOrientation = "NATIVE_DIECUT_ORIENTATION";
        public const string KeyContinuousLandscapeRotation = "CONTINUOUS_LANDSCAPE_ROTATION";
        public const string KeyDieCutLandscapeRotation = "DIECUT_LANDSCAPE_ROTATION";

        public const string KeyDefaultPrinterPclId = "DEFAULT_PRINTER_PCL_ID";
        public const string KeyxDPI = "DEFAULT_PRINTER_RENDER_XDPI";
        public const string KeyyDPI = "DEFAULT_PRINTER_RENDER_YDPI";
        public const string KeyResizeXDPI = "DEFAULT_PRINTER_RESIZE_XDPI";
        public const string KeyResizeYDPI = "DEFAULT_PRINTER_RESIZE_YDPI";
        public const string KeyBitDepth = "DEFAULT_PRINTER_BITDEPTH";
        public const string KeyPadLeading = "DEFAULT_PAD_LEADING";
        public const string KeyPadTrailing = "DEFAULT_PAD_TRAILING";
        public const string KeyPCLPort = "DEFAULT_PRINTER_PDL_PORT";
        public const string KeyBiDiPort = "DEFAULT_PRINTER_BIDI_PORT";
        public const string KeyUSB_VID = "DEFAULT_PRINTER_USB_VID";
        public const string KeyUSB_PID = "DEFAULT_PRINTER_USB_PID";
        public const string KeyUsbBlockSize = "DEFAULT_PRINTER_USB_BLOCKSIZE";
        public const string KeyCanDuplex = "FEATURE_DUPLEX";
        public const string KeyHasColor = "FEATURE_HAS_COLOR";
        public const string KeyInkjetPrinter = "FEATURE_INKJET_PRINTER";
        public const string KeyRequiresColorPipeline = "FEATURE_COLOR_PIPELINE";
        public const string KeyHasMonoInkCartridge = "FEATURE_HAS_MONO_INK_CARTRIDGE";
        public const string KeySpeedIPM = "FEATURE_SPEED_IPM";
        public const string KeyEnableCutOptions = "FEATURE_CUT_OPTIONS";
        public const string KeyEnableMirrorPrint = "FEATURE_MIRROR_PRINT";
        public const string KeyEnableReverseOrder = "FEATURE_REVERSE_ORDER";
        public const string KeyEnableSlowUSB = "FEATURE_SLOW_USB";
        public const string KeyUseSyranexComService = "FEATURE_SYRANEX_COM_SERVICE";
        public const string KeyUseWinusb = "FEATURE_USE_WINUSB";
        public const string KeyUseExternalUI = "FEATURE_EXTERNAL_UI";
        public const string KeyStoreToFileSupport = "FEATURE_STORE_TO_FILE";
        public const string KeyEnableCustomPageSize = "FEATURE_CUSTOM_PAGE_SIZE";
        public const string KeyEnablePrintEnergy = "FEATURE_PRINT_ENERGY";
        public const string KeyEnablePrintSpeed = "FEATURE_PRINT_SPEED";
        public const string KeyHasPostPrintAccessories = "FEATURE_POST_PRINT_ACCESSORIES";
        public const string KeySupportSetByPrinter = "FEATURE_SET_BY_PRINTER";
        public const string KeySupportOpenCore = "FEATURE_OPEN_CORE";
        public const string KeySupportsZPL = "FEATURE_SUPPORTS_ZPL";
        public const string KeyPaginateOnPrinter = "FEATURE_PAGINATE_ON_PRINTER";
        public const string KeyEnableCutAfterSet = "FEATURE_CUT_AFTER_SET";
        public const string KeyEnableCutEndOfJob = "FEATURE_CUT_END_OF_JOB";
        public const string KeyDynamicPrintPort = "FEATURE_DYNAMIC_PRINT_PORT";
        public const string KeyEnableBitmapOffsets = "FEATURE_BITMAP_OFFSETS";
        public const string KeyPrinterHasAnalyticsFiles = "FEATURE_PRINTER_ANALYTICS_FILES";
        public const string KeyUseBidiDPI = "FEATURE_USE_BIDI_DPI";
        public const string KeyJobStreamingSupport = "FEATURE_JOB_STREAMING";
        public const string KeyEnableJobNameOptions = "FEATURE_JOB_NAME_OPTIONS";
        public const string KeyIsWrapperPrinter = "FEATURE_WRAPPER_PRINTER";
        public const string KeyIsFlaggerPrinter = "FEATURE_FLAGGER_PRINTER";
        public const string KeyIsHandheldRollPrinter = "FEATURE_HANDHELD_ROLL_PRINTER";

        public const string KeyDefaultMediaWidth = "DEFAULT_MEDIA_WIDTH";
        public const string KeyDefaultMediaHeight = "DEFAULT_MEDIA_HEIGHT";
        public const string KeyDefaultMinWidth = "DEFAULT_MIN_WIDTH";
        public const string KeyDefaultMaxWidth = "DEFAULT_MAX_WIDTH";
        public const string KeyDefaultMinLen = "DEFAULT_MIN_LENGTH";
        public const string KeyDefaultMaxLen = "DEFAULT_MAX_LENGTH";
        public const string KeyDefaultCutOption = "DEFAULT_CUT_OPTION";
        public const string KeyDefaultMirrorPrint = "DEFAULT_MIRROR_PRINT";
        public const string KeyDefaultMaxCopies = "DEFAULT_MAX_COPIES";
        public const string KeyDefaultPrintEnergy = "DEFAULT_PRINT_ENERGY";
        public const string KeyDefaultPrintEnergyStep = "DEFAULT_PRINT_ENERGY_STEP";
        public const string KeyDefaultMaxPrintEnergy = "DEFAULT_MAX_PRINT_ENERGY";
        public const string KeyDefaultMinPrintEnergy = "DEFAULT_MIN_PRINT_ENERGY";
        public const string KeyDefaultPrintSpeed = "DEFAULT_PRINT_SPEED";
        public const string KeyDefaultMaxPrintSpeed = "DEFAULT_MAX_PRINT_SPEED";
        public const string KeyDefaultMinPrintSpeed = "DEFAULT_MIN_PRINT_SPEED";
        public const string KeyFeatureLevelStoreToFile = "FW_VERSION_STORE_TO_FILE";
        public const string KeyFeatureLevelJobStreaming = "FW_VERSION_JOB_STREAMING";
        public const string KeyUSB_Mfg = "USB_MANUFACTURER";
        public const string KeyUSB_Model = "USB_MODEL";
        public const string KeyIcon = "SYRANEX_DRIVER_ICON";
        public const string KeySupportsBidi = "FEATURE_SUPPORTS_BIDI";
        public const string KeyDefaultSubstrateMode = "DEFAULT_SUBSTRATE_MODE";
        public const string KeyBidiLanguage = "DEFAULT_BIDI_LANGUAGE";
        public const string KeyFwVerPaginateOnPrinter = "FW_FEATURE_PAGINATE_ON_PRINTER";
        public const string KeyFeatureAreaRotationFix = "FEATURE_AREA_ROTATION_FIX";
        public const string KeyFeatureSubstrateRotation = "FEATURE_SUBSTRATE_ROTATION";
        public const string KeyFeatureJobFlowControl = "FEATURE_JOB_FLOW_CONTROL";
        public const string KeyFeatureLevelFlowControl = "FW_VERSION_JOB_FLOW_CONTROL";
        public const string KeyFeatureEsmSupport = "FEATURE_ESM_SUPPORT";
        public const string KeyFeatureLevelEsmSupport = "FW_VERSION_ESM_SUPPORT";
        public const string KeyMaxJobNameLength = "DEFAULT_MAX_JOB_NAME_LENGTH";
        public const string KeyFeatureRfidEncoding = "FEATURE_RFID_ENCODING";
        public const string KeyDefaultUsbPdlTimeout = "DEFAULT_USB_PDL_TIMEOUT_SECONDS";
        public const string KeyDefaultUSBBidiTimeout = "DEFAULT_USB_BIDI_TIMEOUT_SECONDS";
        public const string KeyFeatureBufferPrintJobBytes = "FEATURE_BUFFER_PRINT_JOB_BYTES";
        public const string KeyEnableSpotColor = "FEATURE_SPOT_COLOR";

        #region Init Functions

        /// <summary>
        /// Overloads rather than overrides object.Equals, so it runs only where the argument is
        /// statically a ModelConfig. The check is one-directional: it walks this side's properties
        /// and looks each name up in the other's dictionary. A name missing there makes the indexer
        /// throw instead of returning false. InstallerOnly members never take part.
        /// </summary>
        public bool Equals(ModelConfig other)
        {
            // Check whether the compared object is null 
            if (other == null)
            {
                return false;
            }

            // Both dictionaries are rebuilt by reflection on every call, from each object's own
            // runtime type.
            var currentProperties = this.GetProperties();
            var otherProperties = other.GetProperties();
            foreach (var prop in currentProperties)
            {
                // Values arrive boxed, so object.Equals compares contents. A boxed 300 equals
                // another boxed 300, whereas == on object would compare references and fail. This
                // side's value must be non-null for the call to work; a null only on the other
                // side yields false.
                if (!prop.Value.Equals(otherProperties[prop.Key]))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Reflects over GetType() rather than typeof(ModelConfig), so public properties added by a
        /// derived class are included alongside the ones declared here.
        /// </summary>
        public Dictionary<string, object> GetProperties()
        {
            var props = new Dictionary<string, object>();
            foreach (var prop in this.GetType().GetProperties())
            {
                // skip any installer only props
                if (Attribute.IsDefined(prop, typeof(InstallerOnlyAttribute)))
                    continue;
                // Nullable values box to their underlying type (an int? holding 300 becomes a
                // boxed int) and a null stays null. Add throws if two reflected properties share a
                // name.
                props.Add(prop.Name, prop.GetValue(this));
            }

            return props;
        }

        /// <summary>
        /// Uses typeof(ModelConfig), not GetType(), so enums nested in a derived class are not
        /// returned. For this class that means the six enums in the region below. The nested
        /// InstallerOnlyAttribute class is filtered out by the IsEnum test.
        /// </summary>
        public List<Type> GetEnums()
        {
            var list = new List<Type>();
            foreach (var type in typeof(ModelConfig).GetNestedTypes(BindingFlags.NonPublic | BindingFlags.Public))
            {
                if (type.IsEnum)
                    list.Add(type);
            }

            return list;
        }

        /// <summary>
        /// The data contract serializer calls this after reading members. It does not run
        /// constructors or property initializers, so any member absent from the data is still null
        /// at this point. Every property is nullable or a string for that reason: null marks "not
        /// supplied."
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            // Builds a throwaway instance through the runtime type's public parameterless
            // constructor, so its initializers, plus any values a derived constructor sets, supply
            // the defaults. A derived type without such a constructor makes this throw during
            // deserialization.
            var defaults = Activator.CreateInstance(this.GetType());
            foreach (var prop in this.GetType().GetProperties())
            {
                // Only null values are replaced; a value present in the data is kept, even an
                // empty string. For example, data lacking FEATURE_SPEED_IPM leaves it null, and it
                // becomes 42 unless the derived type sets another value. Unlike GetProperties,
                // this loop does not skip InstallerOnly members, so they get defaults too.
                if (prop.GetValue(this) == null)
                    prop.SetValue(this, prop.GetValue(defaults));
            }
        }

        /// <summary>
        /// Marks a property that is still serialized through DataMember but is left out of
        /// GetProperties and therefore out of Equals.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property)]
        public sealed class InstallerOnlyAttribute : System.Attribute
        {
        }

        #endregion
        #region Enum Types
        /// <summary>
        /// Quarter-turn rotations. The data contract serializer writes enum members by name, so
        /// renaming a member here breaks previously stored configs.
        /// </summary>
        public enum ImageRotation
        {
            Deg0,
            Deg90,
            Deg180,
            Deg270
        };

        public enum ENUM_PORT_TYPE
        {
            Unknown,
            FilePort,
            UsbPort,
            TcpPort
        };

        /// <summary>
        /// Tri-state used by STORE_TO_FILE, PAGINATE_ON_PRINTER, JOB_STREAMING, JOB_FLOW_CONTROL
        /// and ESM_SUPPORT. Each of those has a companion string property holding a firmware
        /// version, which defaults to empty.
        /// </summary>
        public enum ENUM_FIRMWARE_FEATURE_SUPPORT
        {
            NoSupport,
            FullSupport,
            CheckVersion
        };


        /// <summary>
        /// Numbering starts at 1, so default(ENUM_PCL_ID), which is 0, matches no named member. The
        /// property below avoids that by defaulting to AEPP (2).
        /// </summary>
        public enum ENUM_PCL_ID
        {
            VGL = 1,
            AEPP = 2,
            WGL = 3,
            ZPL = 4,
            SyranexIPP = 5,
            REST = 6
        };

        public enum ENUM_SUBSTRATE_MODE
        {
            Unknown,
            NotPresent,
            Smart,
            Manual
        };

        public enum ENUM_BIDI_LANGUAGE
        {
            None,
            PICL,
            PICLLite,
            VGL
        };
        #endregion


        /// <summary>
        /// DataMember without a Name serializes under the property name, so stored member names
        /// equal the Key constant strings. Renaming a property therefore also changes the
        /// serialized name, and old data would then deserialize to the default.
        /// </summary>
        [DataMember]
        public string COMPILED_MODEL { get; protected set; } = "Unknown";

        [DataMember]
        public string DEFAULT_PRINTER_MODEL { get; protected set; } = "Unknown";

        /// <summary>
        /// Nullable so an absent member shows up as null and is replaced in OnDeserialized, rather
        /// than silently staying 0.
        /// </summary>
        [DataMember]
        public int? DEFAULT_MODEL_HINT { get; protected set; } = 0;

        /// <summary>
        /// The only property with a public setter; every other value can be changed only by a
        /// derived class or by deserialization.
        /// </summary>
        [DataMember]
        public string DRIVER_VERSION { get; set; } = "1";

        [DataMember]
        public ImageRotation? NATIVE_CONTINUOUS_ORIENTATION { get; protected set; } = ImageRotation.Deg0;

        [DataMember]
        public ImageRotation? NATIVE_DIECUT_ORIENTATION { get; protected set; } = ImageRotation.Deg0;

        /// <summary>
        /// Holds the page description language identifier; defaults to AEPP, value 2.
        /// </summary>
        [DataMember]
        public ENUM_PCL_ID? DEFAULT_PRINTER_PCL_ID { get; protected set; } = ENUM_PCL_ID.AEPP;

        /// <summary>
        /// Render and resize resolutions default to the same 300 in both axes; nothing here keeps
        /// the four values in step.
        /// </summary>
        [DataMember]
        public int? DEFAULT_PRINTER_RENDER_XDPI { get; protected set; } = 300;

        [DataMember]
        public int? DEFAULT_PRINTER_RENDER_YDPI { get; protected set; } = 300;

        [DataMember]
        public int? DEFAULT_PRINTER_RESIZE_XDPI { get; protected set; } = 300;

        [DataMember]
        public int? DEFAULT_PRINTER_RESIZE_YDPI { get; protected set; } = 300;

        [DataMember]
        public int? DEFAULT_PRINTER_BITDEPTH { get; protected set; } = 1;

        [DataMember]
        public int? DEFAULT_PAD_LEADING { get; protected set; } = 0;

        [DataMember]
        public int? DEFAULT_PAD_TRAILING { get; protected set; } = 0;

        [DataMember]
        public int? DEFAULT_PRINTER_PDL_PORT { get; protected set; } = 9100;

        [DataMember]
        public int? DEFAULT_PRINTER_BIDI_PORT { get; protected set; } = 9102;

        [DataMember]
        public int? DEFAULT_PRINTER_USB_VID { get; protected set; } = 3630;

        [DataMember]
        public int? DEFAULT_PRINTER_USB_PID { get; protected set; } = 0;

        [DataMember]
        public int? DEFAULT_PRINTER_USB_BLOCKSIZE { get; protected set; } = 512;

        [DataMember]
        public bool? FEATURE_DUPLEX { get; protected set; } = false;

        [DataMember]
        public bool? FEATURE_HAS_COLOR { get; protected set; } = false;

        [DataMember]
        public bool? FEATURE_INKJET_PRINTER { get; protected set; } = false;

        [DataMember]
        public bool? FEATURE_COLOR_PIPELINE { get; protected set; } = false;

        [DataMember]
        public bool? FEATURE_HAS_MONO_INK_CARTRIDGE { get; protected set; } = false;

        [DataMember]
        public int? FEATURE_SPEED_IPM { get; protected set; } = 42;

        [DataMember]
        public bool? FEATURE_CUT_OPTIONS { get; protected set; } = true;

        [DataMember]
        public bool? FEATURE_MIRROR_PRINT { get; protected set; } = true;

        [DataMember]
        public bool? FEATURE_REVERSE_ORDER { get; protected set; } = true;

        [DataMember]
        public bool? FEATURE_SLOW_USB { get; protected set; } = false;

        [DataMember]
        public bool? FEATURE_SPOT_COLOR { get; protected set; } = false;

        [DataMember]
        public bool? FEATURE_SYRANEX_COM_SERVICE { get; protected set; } = false;

        [DataMember]
        public bool? FEATURE_USE_WINUSB { get; protected set; } = false;

        [DataMember]
        public bool? FEATURE_EXTERNAL_UI { get; protected set; } = true;

        /// <summary>
        /// One of the tri-state features; defaults to FullSupport, while the other four default to
        /// NoSupport.
        /// </summary>
        [DataMember]
        public ENUM_FIRMWARE_FEATURE_SUPPORT? FEATURE_STORE_TO_FILE { get; protected set; } = ENUM_FIRMWARE_FEATURE_SUPPORT.FullSupport;

        [DataMember]
        public bool? FEATURE_CUSTOM_PAGE_SIZE { get; protected set; } = false;

        [DataMember]
        public bool? FEATURE_PRINT_ENERGY { get; protected set; } = false;

        [DataMember]
        public bool? FEATURE_PRINT_SPEED { get; protected set; } = false;

        [DataMember]
        public bool? FEATURE_POST_PRINT_ACCESSORIES { get; protected set; } = false;

        [DataMember]
        public bool? FEATURE_SET_BY_PRINTER { get; protected set; } = false;

        [DataMember]
        public bool? FEATURE_OPEN_CORE { get; protected set; } = false;

        [DataMember]
        public bool? FEATURE_SUPPORTS_ZPL { get; protected set; } = false;

        [DataMember]
        public ENUM_FIRMWARE_FEATURE_SUPPORT? FEATURE_PAGINATE_ON_PRINTER { get; protected set; } = ENUM_FIRMWARE_FEATURE_SUPPORT.NoSupport;

        /// <summary>
        /// Firmware-version companion of FEATURE_PAGINATE_ON_PRINTER. Empty by default;
        /// OnDeserialized leaves an empty string in place, since it only replaces null.
        /// </summary>
        [DataMember]
        public string FW_FEATURE_PAGINATE_ON_PRINTER { get; protected set; } = "";

        [DataMember]
        public bool? FEATURE_CUT_AFTER_SET { get; protected set; } = false;

        [DataMember]
        public bool? FEATURE_CUT_END_OF_JOB { get; protected set; } = true;

        [DataMember]
        public bool? FEATURE_DYNAMIC_PRINT_PORT { get; protected set; } = false;

        [DataMember]
        public bool? FEATURE_BITMAP_OFFSETS { get; protected set; } = true;

        [DataMember]
        public bool? FEATURE_PRINTER_ANALYTICS_FILES { get; protected set; } = false;

        [DataMember]
        public bool? FEATURE_USE_BIDI_DPI { get; protected set; } = false;

        [DataMember]
        public ENUM_FIRMWARE_FEATURE_SUPPORT? FEATURE_JOB_STREAMING { get; protected set; } = ENUM_FIRMWARE_FEATURE_SUPPORT.NoSupport;

        [DataMember]
        public bool? FEATURE_JOB_NAME_OPTIONS { get; protected set; } = false;

        [DataMember]
        public bool? FEATURE_WRAPPER_PRINTER { get; protected set; } = false;

        [DataMember]
        public bool? FEATURE_FLAGGER_PRINTER { get; protected set; } = false;

        [DataMember]
        public bool? FEATURE_HANDHELD_ROLL_PRINTER { get; protected set; } = false;

        /// <summary>
        /// Default media size of 1900 by 500 lies inside the width range 100 to 4000 and the length
        /// range 100 to 48000 declared below. This class does not enforce those bounds.
        /// </summary>
        [DataMember]
        public int? DEFAULT_MEDIA_WIDTH { get; protected set; } = 1900;

        [DataMember]
        public int? DEFAULT_MEDIA_HEIGHT { get; protected set; } = 500;

        [DataMember]
        public int? DEFAULT_MIN_WIDTH { get; protected set; } = 100;

        [DataMember]
        public int? DEFAULT_MAX_WIDTH { get; protected set; } = 4000;

        [DataMember]
        public int? DEFAULT_MIN_LENGTH { get; protected set; } = 100;

        [DataMember]
        public int? DEFAULT_MAX_LENGTH { get; protected set; } = 48000;

        [DataMember]
        public int? DEFAULT_CUT_OPTION { get; protected set; } = 1;

        [DataMember]
        public bool? DEFAULT_MIRROR_PRINT { get; protected set; } = false;

        [DataMember]
        public int? DEFAULT_MAX_COPIES { get; protected set; } = 999;

        /// <summary>
        /// Energy defaults span -100 to 100 around 0, with a step of 5; no code here checks that a
        /// value lies in the range or on a step.
        /// </summary>
        [DataMember]
        public int? DEFAULT_PRINT_ENERGY { get; protected set; } = 0;

        [DataMember]
        public int? DEFAULT_PRINT_ENERGY_STEP { get; protected set; } = 5;

        [DataMember]
        public int? DEFAULT_MAX_PRINT_ENERGY { get; protected set; } = 100;

        [DataMember]
        public int? DEFAULT_MIN_PRINT_ENERGY { get; protected set; } = -100;

        /// <summary>
        /// The default speed equals the minimum, 1000, and the maximum is 12000.
        /// </summary>
        [DataMember]
        public int? DEFAULT_PRINT_SPEED { get; protected set; } = 1000;

        [DataMember]
        public int? DEFAULT_MAX_PRINT_SPEED { get; protected set; } = 12000;

        [DataMember]
        public int? DEFAULT_MIN_PRINT_SPEED { get; protected set; } = 1000;

        [DataMember]
        public string FW_VERSION_STORE_TO_FILE { get; protected set; } = "";

        [DataMember]
        public string FW_VERSION_JOB_STREAMING { get; protected set; } = "";

        [DataMember]
        public string USB_MANUFACTURER { get; protected set; } = "Syranex";

        [DataMember]
        public string USB_MODEL { get; protected set; } = "Unknown";

        [DataMember]
        public string SYRANEX_DRIVER_ICON { get; protected set; } = "";

        [DataMember]
        public bool? FEATURE_SUPPORTS_BIDI { get; protected set; } = true;

        [DataMember]
        public ENUM_SUBSTRATE_MODE? DEFAULT_SUBSTRATE_MODE { get; protected set; } = ENUM_SUBSTRATE_MODE.Unknown;

        [DataMember]
        public ENUM_BIDI_LANGUAGE? DEFAULT_BIDI_LANGUAGE { get; protected set; } = ENUM_BIDI_LANGUAGE.PICL;

        [DataMember]
        public bool? FEATURE_AREA_ROTATION_FIX { get; protected set; } = false;

        [DataMember]
        public bool? FEATURE_SUBSTRATE_ROTATION { get; protected set; } = false;

        [DataMember]
        public ENUM_FIRMWARE_FEATURE_SUPPORT? FEATURE_JOB_FLOW_CONTROL { get; protected set; } = ENUM_FIRMWARE_FEATURE_SUPPORT.NoSupport;

        [DataMember]
        public string FW_VERSION_JOB_FLOW_CONTROL { get; protected set; } = "";

        /// <summary>
        /// Both landscape rotations default to Deg270, while the native orientations above default
        /// to Deg0.
        /// </summary>
        [DataMember]
        public ImageRotation? CONTINUOUS_LANDSCAPE_ROTATION { get; protected set; } = ImageRotation.Deg270;

        [DataMember]
        public ImageRotation? DIECUT_LANDSCAPE_ROTATION { get; protected set; } = ImageRotation.Deg270;

        [DataMember]
        public ENUM_FIRMWARE_FEATURE_SUPPORT? FEATURE_ESM_SUPPORT { get; protected set; } = ENUM_FIRMWARE_FEATURE_SUPPORT.NoSupport;

        [DataMember]
        public string FW_VERSION_ESM_SUPPORT { get; protected set; } = "";

        [DataMember]
        public int? DEFAULT_MAX_JOB_NAME_LENGTH { get; protected set; } = 128;

        [DataMember]
        public bool? FEATURE_RFID_ENCODING { get; protected set; } = false;

        /// <summary>
        /// PDL timeout defaults to 1 second and the bidi timeout to 2 seconds, per the units in
        /// their key names.
        /// </summary>
        [DataMember]
        public int? DEFAULT_USB_PDL_TIMEOUT_SECONDS { get; protected set; } = 1;

        [DataMember]
        public int? DEFAULT_USB_BIDI_TIMEOUT_SECONDS { get; protected set; } = 2;

        [DataMember]
        public bool? FEATURE_BUFFER_PRINT_JOB_BYTES { get; protected set; } = false;

        /// <summary>
        /// This property and the next have no Key constant, yet they still appear in GetProperties
        /// and count in Equals.
        /// </summary>
        [DataMember]
        public bool? FEATURE_SDK_SUPPORTED { get; protected set; } = false;

        [DataMember]
        public bool? USE_TELNODOR_BRANDING { get; protected set; } = false;

        // These are all installer-only properties
        [DataMember, InstallerOnly]
        public string INSTALLER_DISPLAY_NAME { get; protected set; } = "";

        [DataMember, InstallerOnly]
        public string INSTALLER_BONJOUR_NAME { get; protected set; } = "";

        [DataMember, InstallerOnly]
        public bool? INSTALLER_HAS_USB { get; protected set; } = false;

        [DataMember, InstallerOnly]
        public bool? INSTALLER_HAS_NETWORK { get; protected set; } = false;

        [DataMember, InstallerOnly]
        public bool? INSTALLER_REQUIRES_WINUSB { get; protected set; } = false;

        [DataMember, InstallerOnly]
        public bool? INSTALLER_IS_COMPOSITE_DEVICE { get; protected set; } = false;

        /// <summary>
        /// Defaults to 0 alongside INSTALLER_IS_COMPOSITE_DEVICE false; no code here ties the count
        /// to that flag.
        /// </summary>
        [DataMember, InstallerOnly]
        public int? INSTALLER_NUM_INTERFACES { get; protected set; } = 0;

        [DataMember, InstallerOnly]
        public string INSTALLER_LEGACY_DRIVER_NAME { get; protected set; } = "";

        [DataMember, InstallerOnly]
        public string INSTALLER_MSI_UPGRADE_CODE { get; protected set; } = "";

        [DataMember, InstallerOnly]
        public string INSTALLER_BUNDLE_UPGRADE_CODE { get; protected set; } = "";

        [DataMember, InstallerOnly]
        public string INSTALLER_WIX3_BUNDLE_UPGRADE_CODE { get; protected set; } = "";

        [DataMember, InstallerOnly]
        public string INSTALLER_WIX3_BUNDLE_DISPLAY_NAME { get; protected set; } = "";

        /// <summary>
        /// As with every InstallerOnly member, a difference here does not make Equals return false,
        /// but OnDeserialized still fills it when it is absent from the data.
        /// </summary>
        [DataMember, InstallerOnly]
        public bool? INSTALLER_CHAIN_PRINT_UTILITY { get; protected set; } = false;
    }
}
