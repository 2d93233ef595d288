// Stands in for System.Management's ManagementClass: a WMI class by name, making new instances.
namespace System.Management
{
	public class ManagementClass : IDisposable
	{
		private readonly string className;

		public ManagementClass(string path)
		{
			className = path;
		}

		public ManagementObject CreateInstance()
		{
			return new ManagementObject(className, WmiStore.EmptyInstance(className));
		}

		public void Dispose()
		{
		}
	}
}
