using System;

namespace InterProcessCommunication
{
	/// <summary>
	/// The usage statistics the helper process reports.
	/// </summary>
	public class AnalyticsUpdateEventArgs : EventArgs
	{
		public String AnalyticsData { get; }

		public AnalyticsUpdateEventArgs(String analyticsData)
		{
			AnalyticsData = analyticsData;
		}
	}
}
