namespace InterProcessCommunication
{
	/// <summary>
	/// Acknowledges a client-process-finished message; carries no payload beyond its opcode.
	/// </summary>
	public class ClientProcessFinishedMessageAck : MessageBase
	{
		public ClientProcessFinishedMessageAck()
			: base(Opcodes.ClientProcessFinishedAck)
		{ }

		public override MessageBase Copy()
		{
			return new ClientProcessFinishedMessageAck();
		}
	}
}
