using System;
using System.IO;

namespace InterProcessCommunication
{
	/// <summary>
	/// Tells the launcher that the helper process has finished, whether it succeeded, its code and text.
	/// </summary>
	public class ClientProcessFinishedMessage : MessageBase
	{
		public Boolean Success { get; private set; }
		public Int32 ErrorCode { get; private set; }
		public String ErrorMessage { get; private set; }

		public ClientProcessFinishedMessage(Boolean success, Int32 errorCode, String errorMessage)
			: base(Opcodes.ClientProcessFinished)
		{
			Success = success;
			ErrorCode = errorCode;
			ErrorMessage = errorMessage;
		}

		public override MessageBase Copy()
		{
			return new ClientProcessFinishedMessage(Success, ErrorCode, ErrorMessage);
		}

		/// <summary>
		/// A missing error text (a proxy with no last error) goes on the pipe as an empty one.
		/// </summary>
		internal override void WriteFields(BinaryWriter writer)
		{
			writer.Write(Success);
			writer.Write(ErrorCode);
			writer.Write(ErrorMessage ?? String.Empty);
		}

		internal override void ReadFields(BinaryReader reader)
		{
			Success = reader.ReadBoolean();
			ErrorCode = reader.ReadInt32();
			ErrorMessage = reader.ReadString();
		}
	}
}
