namespace InterProcessCommunication
{
	/// <summary>
	/// Opens the handshake after the client connects; carries no payload beyond its opcode.
	/// </summary>
	public class SyncMessage : MessageBase
	{
		public SyncMessage()
			: base(Opcodes.Sync)
		{ }

		public override MessageBase Copy()
		{
			return new SyncMessage();
		}
	}
}
