// Stands in for System.Management's ManagementObjectCollection: the instances a query found.
namespace System.Management
{
	using System.Collections;
	using System.Collections.Generic;

	public class ManagementObjectCollection : IEnumerable, IDisposable
	{
		private readonly List<ManagementObject> objects;

		internal ManagementObjectCollection(List<ManagementObject> objects)
		{
			this.objects = objects;
		}

		public IEnumerator GetEnumerator()
		{
			return objects.GetEnumerator();
		}

		public void Dispose()
		{
		}
	}
}
