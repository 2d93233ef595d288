/*
 * Defines the handler signature for events carrying a ProgressUpdateEventEventArgs.
 */
namespace InterProcessCommunication
{
	public delegate void ProgressUpdateEventHandler(object sender, ProgressUpdateEventEventArgs e);
}
