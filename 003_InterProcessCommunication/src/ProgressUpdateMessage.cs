/*
 * Reports the helper's progress and step as two Int32 values; IpcClient sends it through
 * SendWaitProgressUpdate and waits for its acknowledgement, and IpcServer raises ProgressUpdate
 * with both values.
 */
using System;
using System.IO;

namespace InterProcessCommunication
{
	/// <summary>
	/// Reports how far the helper process has come and at which step.
	/// </summary>
	public class ProgressUpdateMessage : MessageBase
	{
		public Int32 Progress { get; private set; }
		public Int32 Step { get; private set; }

		public ProgressUpdateMessage(Int32 progress, Int32 step)
			: base(Opcodes.ProgressUpdate)
		{
			Progress = progress;
			Step = step;
		}

		public override MessageBase Copy()
		{
			return new ProgressUpdateMessage(Progress, Step);
		}

		internal override void WriteFields(BinaryWriter writer)
		{
			writer.Write(Progress);
			writer.Write(Step);
		}

		internal override void ReadFields(BinaryReader reader)
		{
			// Must read in the order WriteFields writes, Progress then Step, eight bytes in all.
			Progress = reader.ReadInt32();
			Step = reader.ReadInt32();
		}
	}
}
