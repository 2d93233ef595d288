namespace InterProcessCommunication
{
	/// <summary>
	/// Acknowledges a progress-complete message; carries no payload beyond its opcode.
	/// </summary>
	public class ProgressUpdateCompleteMessageAck : MessageBase
	{
		public ProgressUpdateCompleteMessageAck()
			: base(Opcodes.ProgressUpdateCompleteAck)
		{ }

		public override MessageBase Copy()
		{
			return new ProgressUpdateCompleteMessageAck();
		}
	}
}
