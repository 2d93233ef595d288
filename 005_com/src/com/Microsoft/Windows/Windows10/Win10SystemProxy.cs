using System.Management;

using com.Microsoft.Windows.Common;

namespace com.Microsoft.Windows.Windows10
{
	/// <summary>
	/// Non-public implementation that's specific to Win 10 systems
	/// </summary>
	public class Win10SystemProxy : BasicWindowsSystemProxy
	{

		/// <summary>
		/// Overrides nothing: driver calls return -1 and the port and printer calls throw
		/// NotSupportedException.
		/// </summary>
		public Win10SystemProxy() : base()
		{
			
		}

	}
}
