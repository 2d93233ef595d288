/*
 * Carries a usage-statistics string from the helper process to the launcher; a received one starts
 * as a Copy of the prototype, is filled by ReadFields, and IpcServer raises AnalyticsUpdate with
 * it.
 */
using System;
using System.IO;

namespace InterProcessCommunication
{
	/// <summary>
	/// Carries usage statistics from the helper process to the launcher.
	/// </summary>
	public class AnalyticsUpdateMessage : MessageBase
	{
		public String AnalyticsData { get; private set; }

		public AnalyticsUpdateMessage(String analyticsData)
			: base(Opcodes.AnalyticsUpdate)
		{
			AnalyticsData = analyticsData;
		}

		public override MessageBase Copy()
		{
			return new AnalyticsUpdateMessage(AnalyticsData);
		}

		internal override void WriteFields(BinaryWriter writer)
		{
			// Written length-prefixed, so ReadFields reads back exactly this string.
			writer.Write(AnalyticsData);
		}

		internal override void ReadFields(BinaryReader reader)
		{
			AnalyticsData = reader.ReadString();
		}
	}
}
