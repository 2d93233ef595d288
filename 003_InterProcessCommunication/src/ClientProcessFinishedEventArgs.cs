using System;

namespace InterProcessCommunication
{
	/// <summary>
	/// The outcome the helper process reports when it has finished.
	/// </summary>
	public class ClientProcessFinishedEventArgs : EventArgs
	{
		public Boolean Success { get; }
		public Int32 ErrorCode { get; }
		public String ErrorMessage { get; }

		public ClientProcessFinishedEventArgs(Boolean success, Int32 errorCode, String errorMessage)
		{
			Success = success;
			ErrorCode = errorCode;
			ErrorMessage = errorMessage;
		}
	}
}
