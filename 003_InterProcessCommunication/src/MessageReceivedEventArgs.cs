using System;

namespace InterProcessCommunication
{
	/// <summary>
	/// Any message read from the pipe, before it is dispatched by type.
	/// </summary>
	internal class MessageReceivedEventArgs : EventArgs
	{
		public MessageBase Message { get; }

		public MessageReceivedEventArgs(MessageBase message)
		{
			Message = message;
		}
	}
}
