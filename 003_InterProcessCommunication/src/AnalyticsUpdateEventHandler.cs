/*
 * Defines the handler signature for events carrying an AnalyticsUpdateEventArgs.
 */
namespace InterProcessCommunication
{
	public delegate void AnalyticsUpdateEventHandler(object sender, AnalyticsUpdateEventArgs e);
}
