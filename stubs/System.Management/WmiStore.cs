// Stands in for WMI, the instance store behind System.Management, for the classes and properties 005 uses.
//
// The instances of a class are the lines of $WINDOWS_STANDIN/WMI/<class>.txt, one instance a line,
// its properties separated by tabs, each written Name=Value, e.g. (\t for a tab):
//   WMI/Win32_USBHub.txt            DeviceID=USB\VID_1A2B&PID_0003\X1\tName=USB Printing Support
//   WMI/Win32_TCPIPPrinterPort.txt  Name=IP_10.0.0.5\tHostAddress=10.0.0.5\tPortNumber=9100\tDescription=Standard TCP/IP Port
//   WMI/Win32_Printer.txt           Name=Office\tDeviceID=Office\tDriverName=Model X\tPortName=IP_10.0.0.5
// Values are read as the type WMI gives the property (see Schema below; other properties are strings),
// Put writes the instance back as such a line, and printui's stand-in appends Win32_Printer lines.
namespace System.Management
{
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Linq;

	internal static class WmiStore
	{
		/// <summary>
		/// Per class: its key property (only for a class that 005 puts), the WMI type of each property
		/// 005 reads or writes, and the values the class's provider fills in itself.
		/// </summary>
		internal class WmiClass
		{
			public string Key;
			public Dictionary<string, Type> Properties;
			public Dictionary<string, object> ProviderValues = new Dictionary<string, object>();
		}

		internal static readonly Dictionary<string, WmiClass> Schema = new Dictionary<string, WmiClass>(StringComparer.OrdinalIgnoreCase)
		{
			["Win32_USBHub"] = new WmiClass
			{
				Properties = new Dictionary<string, Type> { ["DeviceID"] = typeof(string), ["Name"] = typeof(string), ["ClassCode"] = typeof(byte), ["SubclassCode"] = typeof(byte) }
			},
			["Win32_Printer"] = new WmiClass
			{
				Properties = new Dictionary<string, Type> { ["DeviceID"] = typeof(string), ["Name"] = typeof(string), ["DriverName"] = typeof(string), ["PortName"] = typeof(string) }
			},
			["Win32_TCPIPPrinterPort"] = new WmiClass
			{
				Key = "Name",
				Properties = new Dictionary<string, Type>
				{
					["Name"] = typeof(string), ["HostAddress"] = typeof(string), ["Description"] = typeof(string), ["PortNumber"] = typeof(uint),
					["Protocol"] = typeof(uint), ["SNMPCommunity"] = typeof(string), ["SNMPEnabled"] = typeof(bool), ["SNMPDevIndex"] = typeof(uint)
				},
				// Ports put through this class are made by the standard TCP/IP port monitor.
				ProviderValues = { ["Description"] = "Standard TCP/IP Port" }
			},
		};

		private static string ClassFile(string className)
		{
			return Path.Combine(Environment.GetEnvironmentVariable("WINDOWS_STANDIN"), "WMI", className + ".txt");
		}

		/// <summary>
		/// A new instance: every property of the class present and null.
		/// </summary>
		internal static Dictionary<string, object> EmptyInstance(string className)
		{
			var properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			if (Schema.TryGetValue(className, out var wmiClass))
			{
				foreach (var name in wmiClass.Properties.Keys)
				{
					properties[name] = null;
				}
			}
			return properties;
		}

		/// <summary>
		/// The value as the property's WMI type.
		/// </summary>
		internal static object Typed(string className, string property, object value)
		{
			if (value == null || !Schema.TryGetValue(className, out var wmiClass) || !wmiClass.Properties.TryGetValue(property, out var type))
			{
				return value;
			}
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		internal static List<Dictionary<string, object>> Read(string className)
		{
			var instances = new List<Dictionary<string, object>>();
			string file = ClassFile(className);
			if (!File.Exists(file))
			{
				return instances;
			}
			foreach (string line in File.ReadAllLines(file).Where(l => l.Trim().Length != 0))
			{
				var instance = EmptyInstance(className);
				foreach (string pair in line.Split('\t'))
				{
					int equals = pair.IndexOf('=');
					string name = pair.Substring(0, equals);
					instance[name] = Typed(className, name, pair.Substring(equals + 1));
				}
				instances.Add(instance);
			}
			return instances;
		}

		/// <summary>
		/// Replaces the stored instance with the same key, or adds it.
		/// </summary>
		internal static void Put(string className, Dictionary<string, object> instance)
		{
			Schema.TryGetValue(className, out var wmiClass);
			var instances = Read(className);
			if (wmiClass != null)
			{
				foreach (var provided in wmiClass.ProviderValues)
				{
					instance[provided.Key] = provided.Value;
				}
				instances.RemoveAll(i => string.Equals(Convert.ToString(i[wmiClass.Key], CultureInfo.InvariantCulture), Convert.ToString(instance[wmiClass.Key], CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase));
			}
			instances.Add(instance);
			string file = ClassFile(className);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllLines(file, instances.Select(i => string.Join("\t", i.Where(p => p.Value != null).Select(p => p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)))));
		}
	}
}
