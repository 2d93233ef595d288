namespace InterProcessCommunication
{
	/// <summary>
	/// Tells that the progress has completed; carries no payload beyond its opcode.
	/// </summary>
	public class ProgressUpdateCompleteMessage : MessageBase
	{
		public ProgressUpdateCompleteMessage()
			: base(Opcodes.ProgressUpdateComplete)
		{ }

		public override MessageBase Copy()
		{
			return new ProgressUpdateCompleteMessage();
		}
	}
}
