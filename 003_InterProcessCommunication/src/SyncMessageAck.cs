/*
 * A message that carries only the SyncAck opcode; Copy returns a new instance.
 */
namespace InterProcessCommunication
{
	public class SyncMessageAck : MessageBase
	{
		public SyncMessageAck()
			: base(Opcodes.SyncAck)
		{ }

		public override MessageBase Copy()
		{
			return new SyncMessageAck();
		}
	}
}
