using System;
using System.IO;
using System.IO.Pipes;
using System.Threading.Tasks;
using WindowsSyranexInstaller.src.com.SyranexCorp.Logging;

namespace InterProcessCommunication
{
	/// <summary>
	/// The helper process's end of the pipe: sends each message and waits for its acknowledgement.
	/// Every call answers false instead of hanging when no server listens or the server has gone.
	/// </summary>
	public class IpcClient
	{
		/// <summary>
		/// Milliseconds to wait for the server to accept the connection, and for each acknowledgement.
		/// </summary>
		private const Int32 Timeout = 5000;

		private ILogger logger;
		private NamedPipeClientStream pipe;
		private BinaryReader reader;
		private BinaryWriter writer;

		public IpcClient(ILogger logger)
		{
			this.logger = logger;
		}

		/// <summary>
		/// Connects to the server's pipe, then does the sync handshake.
		/// </summary>
		public Boolean OpenIpcClient(String pipeName)
		{
			try
			{
				pipe = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut);
				pipe.Connect(Timeout);
				reader = new BinaryReader(pipe);
				writer = new BinaryWriter(pipe);
			}
			catch (Exception ex)
			{
				logger.Log(LogLevel.FiftyFive, "Could not connect to pipe " + pipeName + ": " + ex.Message);
				CloseIpcClient();
				return false;
			}
			return SendWait(new SyncMessage());
		}

		public Boolean SendWaitProgressUpdate(Int32 progress, Int32 step)
		{
			return SendWait(new ProgressUpdateMessage(progress, step));
		}

		public Boolean SendClientProcessFinished(Boolean success, Int32 errorCode, String errorMessage)
		{
			return SendWait(new ClientProcessFinishedMessage(success, errorCode, errorMessage));
		}

		public Boolean SendAnalyticsUpdate(String analyticsData)
		{
			return SendWait(new AnalyticsUpdateMessage(analyticsData));
		}

		public void CloseIpcClient()
		{
			if (pipe != null)
			{
				pipe.Dispose();
				pipe = null;
			}
		}

		/// <summary>
		/// Sends the message and answers true only when its acknowledgement (opcode plus one) comes back in time.
		/// After a failure the pipe is closed, so later sends answer false at once.
		/// </summary>
		private Boolean SendWait(MessageBase message)
		{
			if (pipe == null)
			{
				return false;
			}
			try
			{
				message.Write(writer);
				// The read runs aside so a server that never answers cannot hold the caller.
				Task<MessageBase> answer = Task.Run(() => MessageBase.Read(reader));
				if (!answer.Wait(Timeout))
				{
					logger.Log(LogLevel.FiftyFive, String.Format("No acknowledgement for message 0x{0:X}", message.Opcode));
					CloseIpcClient();
					return false;
				}
				return answer.Result.Opcode == message.Opcode + 1;
			}
			catch (Exception ex)
			{
				logger.Log(LogLevel.FiftyFive, String.Format("Sending message 0x{0:X} failed: {1}", message.Opcode, ex.GetBaseException().Message));
				CloseIpcClient();
				return false;
			}
		}
	}
}
