/*
 * Defines the internal handler signature for events carrying a MessageReceivedEventArgs.
 */
namespace InterProcessCommunication
{
	internal delegate void MessageReceivedEventHandler(object sender, MessageReceivedEventArgs e);
}
