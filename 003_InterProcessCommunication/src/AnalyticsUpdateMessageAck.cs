namespace InterProcessCommunication
{
	/// <summary>
	/// Acknowledges an analytics update; carries no payload beyond its opcode.
	/// </summary>
	public class AnalyticsUpdateMessageAck : MessageBase
	{
		public AnalyticsUpdateMessageAck()
			: base(Opcodes.AnalyticsUpdateAck)
		{ }

		public override MessageBase Copy()
		{
			return new AnalyticsUpdateMessageAck();
		}
	}
}
