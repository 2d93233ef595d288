// Stands in for System.Management's ManagementException and the ManagementStatus codes WMI's stand-in raises or 005 tests.
namespace System.Management
{
	public enum ManagementStatus
	{
		NotFound = -2147217406,
		AccessDenied = -2147217405,
		InvalidQuery = -2147217385
	}

	public class ManagementException : SystemException
	{
		internal ManagementException(ManagementStatus errorCode) : base(errorCode.ToString())
		{
			ErrorCode = errorCode;
		}

		public ManagementStatus ErrorCode { get; }
	}
}
