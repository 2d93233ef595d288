/*
 * Holds the numeric message codes, with each message kind in its own block 0x10000 apart.
 */
using System;

namespace InterProcessCommunication
{
	internal static class Opcodes
	{
		public const UInt32 Sync = 0x10000;
		/// <summary>
		/// Each acknowledgement code is its base code plus one, so 0x10000 gives 0x10001.
		/// </summary>
		public const UInt32 SyncAck = Sync + 1;
		public const UInt32 ProgressUpdate = 0x20000;
		public const UInt32 ProgressUpdateAck = ProgressUpdate + 1;
		/// <summary>
		/// The progress block uses four codes, 0x20000 to 0x20003.
		/// </summary>
		public const UInt32 ProgressUpdateComplete = ProgressUpdate + 2;
		public const UInt32 ProgressUpdateCompleteAck = ProgressUpdate + 3;
		public const UInt32 ClientProcessFinished = 0x30000;
		public const UInt32 ClientProcessFinishedAck = ClientProcessFinished + 1;
		public const UInt32 AnalyticsUpdate = 0x40000;
		public const UInt32 AnalyticsUpdateAck = AnalyticsUpdate + 1;
	}
}
