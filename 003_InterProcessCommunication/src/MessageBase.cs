using System;
using System.Collections.Generic;
using System.IO;

namespace InterProcessCommunication
{
	/// <summary>
	/// A message on the pipe: its opcode (UInt32), then the fields of its kind, written with BinaryWriter.
	/// </summary>
	public abstract class MessageBase
	{
		/// <summary>
		/// One instance of each kind; a message read from the pipe starts as a copy of the one its opcode names.
		/// </summary>
		private static readonly Dictionary<UInt32, MessageBase> prototypes = new Dictionary<UInt32, MessageBase>();

		static MessageBase()
		{
			foreach (MessageBase message in new MessageBase[] {
				new SyncMessage(), new SyncMessageAck(),
				new ProgressUpdateMessage(0, 0), new ProgressUpdateMessageAck(),
				new ProgressUpdateCompleteMessage(), new ProgressUpdateCompleteMessageAck(),
				new ClientProcessFinishedMessage(false, 0, String.Empty), new ClientProcessFinishedMessageAck(),
				new AnalyticsUpdateMessage(String.Empty), new AnalyticsUpdateMessageAck() })
			{
				prototypes.Add(message.Opcode, message);
			}
		}

		public UInt32 Opcode { get; }

		protected MessageBase(UInt32 opcode)
		{
			Opcode = opcode;
		}

		public abstract MessageBase Copy();

		/// <summary>
		/// A new message of the kind the opcode names, with the fields of its prototype.
		/// </summary>
		internal static MessageBase Create(UInt32 opcode)
		{
			MessageBase prototype;
			if (!prototypes.TryGetValue(opcode, out prototype))
			{
				throw new InvalidDataException(String.Format("Unknown opcode 0x{0:X}", opcode));
			}
			return prototype.Copy();
		}

		internal static MessageBase Read(BinaryReader reader)
		{
			MessageBase message = Create(reader.ReadUInt32());
			message.ReadFields(reader);
			return message;
		}

		internal void Write(BinaryWriter writer)
		{
			writer.Write(Opcode);
			WriteFields(writer);
			writer.Flush();
		}

		/// <summary>
		/// Writes the fields after the opcode; messages without fields write none.
		/// </summary>
		internal virtual void WriteFields(BinaryWriter writer)
		{ }

		internal virtual void ReadFields(BinaryReader reader)
		{ }
	}
}
