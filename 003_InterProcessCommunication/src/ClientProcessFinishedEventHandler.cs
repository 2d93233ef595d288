/*
 * Defines the handler signature for events carrying a ClientProcessFinishedEventArgs.
 */
namespace InterProcessCommunication
{
	public delegate void ClientProcessFinishedEventHandler(object sender, ClientProcessFinishedEventArgs e);
}
