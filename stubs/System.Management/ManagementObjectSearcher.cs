// Stands in for System.Management's ManagementObjectSearcher: answers the WQL forms 005 sends,
// "SELECT * FROM <class>" and "SELECT <property>[, ...] FROM <class> WHERE <property> = '<value>'"
// (a backslash escapes the next character of the value), from the instances WmiStore keeps.
namespace System.Management
{
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using System.Text.RegularExpressions;

	public class ManagementObjectSearcher : IDisposable
	{
		private static readonly Regex Wql = new Regex(@"^\s*SELECT\s+(?<select>.+?)\s+FROM\s+(?<class>\w+)(\s+WHERE\s+(?<property>\w+)\s*=\s*'(?<value>(\\.|[^'\\])*)')?\s*$", RegexOptions.IgnoreCase);
		private readonly string queryString;

		public ManagementObjectSearcher(string queryString)
		{
			this.queryString = queryString;
		}

		public EnumerationOptions Options { get; } = new EnumerationOptions();

		public ManagementObjectCollection Get()
		{
			Match query = Wql.Match(queryString);
			if (!query.Success)
			{
				throw new ManagementException(ManagementStatus.InvalidQuery);
			}
			string className = query.Groups["class"].Value;
			IEnumerable<Dictionary<string, object>> instances = WmiStore.Read(className);
			if (query.Groups["property"].Success)
			{
				string property = query.Groups["property"].Value;
				string value = Regex.Replace(query.Groups["value"].Value, @"\\(.)", "$1");
				// WQL compares strings ignoring case.
				instances = instances.Where(i => i.TryGetValue(property, out object v) && string.Equals(Convert.ToString(v, CultureInfo.InvariantCulture), value, StringComparison.OrdinalIgnoreCase));
			}
			string select = query.Groups["select"].Value.Trim();
			if (select != "*")
			{
				// Only the selected properties come back.
				string[] selected = select.Split(',').Select(s => s.Trim()).ToArray();
				instances = instances.Select(i => i.Where(p => selected.Contains(p.Key, StringComparer.OrdinalIgnoreCase)).ToDictionary(p => p.Key, p => p.Value, StringComparer.OrdinalIgnoreCase));
			}
			return new ManagementObjectCollection(instances.Select(i => new ManagementObject(className, i)).ToList());
		}

		public void Dispose()
		{
		}
	}
}
