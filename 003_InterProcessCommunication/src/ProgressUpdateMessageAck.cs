namespace InterProcessCommunication
{
	/// <summary>
	/// Acknowledges a progress update; carries no payload beyond its opcode.
	/// </summary>
	public class ProgressUpdateMessageAck : MessageBase
	{
		public ProgressUpdateMessageAck()
			: base(Opcodes.ProgressUpdateAck)
		{ }

		public override MessageBase Copy()
		{
			return new ProgressUpdateMessageAck();
		}
	}
}
