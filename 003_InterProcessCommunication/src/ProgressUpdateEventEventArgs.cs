using System;

namespace InterProcessCommunication
{
	/// <summary>
	/// The values of one progress report from the helper process.
	/// </summary>
	public class ProgressUpdateEventEventArgs : EventArgs
	{
		public Int32 Progress { get; }
		public Int32 Step { get; }

		public ProgressUpdateEventEventArgs(Int32 progress, Int32 step)
		{
			Progress = progress;
			Step = step;
		}
	}
}
