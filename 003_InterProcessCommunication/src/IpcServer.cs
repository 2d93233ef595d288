using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using WindowsSyranexInstaller.src.com.SyranexCorp.Logging;

namespace InterProcessCommunication
{
	/// <summary>
	/// The launcher's end of the pipe: listens on a background thread, serves one client at a time,
	/// raises an event for each message and then answers it with its acknowledgement.
	/// </summary>
	public class IpcServer
	{
		public event ProgressUpdateEventHandler ProgressUpdate;
		public event ClientProcessFinishedEventHandler ClientProcessFinished;
		public event AnalyticsUpdateEventHandler AnalyticsUpdate;
		internal event MessageReceivedEventHandler MessageReceived;

		private ILogger logger;
		private NamedPipeServerStream pipe;
		private volatile Boolean open;

		public IpcServer(ILogger logger)
		{
			this.logger = logger;
			MessageReceived += OnMessageReceived;
		}

		/// <summary>
		/// Creates the pipe and starts listening; returns at once.
		/// </summary>
		public void OpenIpcServer(String pipeName)
		{
			pipe = new NamedPipeServerStream(pipeName, PipeDirection.InOut, 1);
			open = true;
			new Thread(Listen) { IsBackground = true }.Start();
		}

		/// <summary>
		/// Stops listening and drops a connected client.
		/// </summary>
		public void CloseIpcServer()
		{
			lock (pipe)
			{
				open = false;
				pipe.Dispose();
			}
		}

		private void Listen()
		{
			while (open)
			{
				try
				{
					pipe.WaitForConnection();
					BinaryReader reader = new BinaryReader(pipe);
					BinaryWriter writer = new BinaryWriter(pipe);
					// Ends with EndOfStreamException when the client closes its end.
					while (true)
					{
						MessageBase message = MessageBase.Read(reader);
						MessageReceived?.Invoke(this, new MessageReceivedEventArgs(message));
						MessageBase.Create(message.Opcode + 1).Write(writer);
					}
				}
				catch (Exception ex)
				{
					// After CloseIpcServer the pipe is gone and the thread just ends.
					lock (pipe)
					{
						if (open)
						{
							if (!(ex is EndOfStreamException))
							{
								logger.Log(LogLevel.FiftyFive, "Pipe server error: " + ex.Message);
							}
							pipe.Disconnect();
						}
					}
				}
			}
		}

		private void OnMessageReceived(object sender, MessageReceivedEventArgs e)
		{
			switch (e.Message.Opcode)
			{
				case Opcodes.ProgressUpdate:
					ProgressUpdateMessage progress = (ProgressUpdateMessage)e.Message;
					ProgressUpdate?.Invoke(this, new ProgressUpdateEventEventArgs(progress.Progress, progress.Step));
					break;
				case Opcodes.ClientProcessFinished:
					ClientProcessFinishedMessage finished = (ClientProcessFinishedMessage)e.Message;
					ClientProcessFinished?.Invoke(this, new ClientProcessFinishedEventArgs(finished.Success, finished.ErrorCode, finished.ErrorMessage));
					break;
				case Opcodes.AnalyticsUpdate:
					AnalyticsUpdateMessage analytics = (AnalyticsUpdateMessage)e.Message;
					AnalyticsUpdate?.Invoke(this, new AnalyticsUpdateEventArgs(analytics.AnalyticsData));
					break;
			}
		}
	}
}
