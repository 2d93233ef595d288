// Stands in for System.Management's EnumerationOptions, PutOptions and PutType, with the members 005 sets.
namespace System.Management
{
	public class EnumerationOptions
	{
		public TimeSpan Timeout { get; set; }
	}

	public class PutOptions
	{
		public PutType Type { get; set; }
	}

	public enum PutType
	{
		UpdateOrCreate = 3
	}
}
