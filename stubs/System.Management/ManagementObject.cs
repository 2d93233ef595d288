// Stands in for System.Management's ManagementObject, one WMI instance (see WmiStore.cs for the store).
namespace System.Management
{
	using System.Collections.Generic;

	public class ManagementObject : IDisposable
	{
		private readonly string className;
		private readonly Dictionary<string, object> properties;

		internal ManagementObject(string className, Dictionary<string, object> properties)
		{
			this.className = className;
			this.properties = properties;
		}

		/// <summary>
		/// A property the instance lacks throws NotFound, as WMI does; names ignore case.
		/// </summary>
		public object this[string propertyName]
		{
			get { return GetPropertyValue(propertyName); }
			set
			{
				if (!properties.ContainsKey(propertyName))
				{
					throw new ManagementException(ManagementStatus.NotFound);
				}
				properties[propertyName] = WmiStore.Typed(className, propertyName, value);
			}
		}

		public object GetPropertyValue(string propertyName)
		{
			if (!properties.TryGetValue(propertyName, out object value))
			{
				throw new ManagementException(ManagementStatus.NotFound);
			}
			return value;
		}

		public void Put(PutOptions options)
		{
			WmiStore.Put(className, properties);
		}

		public void Dispose()
		{
		}
	}
}
