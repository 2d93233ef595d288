/*
 * Runs a real IPC server and client against each other in one process and checks each client send
 * two ways: by the boolean it returns and by the event the server raises with the sent values.
 * Each test instance gets a pipe name of its own, plus one server and one client that share a file
 * logger. Connect opens the server before the client and records that the server is open, so
 * Dispose closes the server only when a test has left it open. The failure tests check that sends
 * return false within fifteen seconds instead of blocking.
 */
using System;
using System.Diagnostics;
using InterProcessCommunication;
using WindowsSyranexInstaller.src.com.SyranexCorp.Logging;
using Xunit;

namespace InterProcessCommunication.Tests
{
	public class IpcTests : IDisposable
	{
		readonly ILogger logger = new FileLogger("InterProcessCommunication.Tests.log");
		/// <summary>
		/// A fresh GUID in "N" form (32 hex digits, no hyphens) keeps one test's pipe from meeting
		/// another test's server.
		/// </summary>
		readonly string pipeName = "IpcTest" + Guid.NewGuid().ToString("N");
		readonly IpcServer server;
		readonly IpcClient client;
		/// <summary>
		/// Set by Connect and cleared by a test that closes the server itself, so Dispose never
		/// closes the server twice.
		/// </summary>
		bool serverOpen;

		public IpcTests()
		{
			server = new IpcServer(logger);
			client = new IpcClient(logger);
		}

		public void Dispose()
		{
			// The client is closed on every run, including tests where it never connected.
			client.CloseIpcClient();
			if (serverOpen)
			{
				server.CloseIpcServer();
			}
		}

		/// <summary>
		/// The server has to be listening before the client opens, because the client's open is
		/// asserted to succeed.
		/// </summary>
		IpcClient Connect()
		{
			server.OpenIpcServer(pipeName);
			serverOpen = true;
			Assert.True(client.OpenIpcClient(pipeName));
			return client;
		}

		[Fact]
		public void ProgressUpdateIsAcknowledgedAndRaisedWithItsValues()
		{
			ProgressUpdateEventEventArgs raised = null;
			server.ProgressUpdate += (sender, e) => raised = e;

			// The values are read right after the send returns, so the test expects the server's
			// handler to have run by the time the send is acknowledged; otherwise raised is still
			// null.
			Assert.True(Connect().SendWaitProgressUpdate(40, 2));

			Assert.Equal(40, raised.Progress);
			Assert.Equal(2, raised.Step);
		}

		[Fact]
		public void ClientProcessFinishedIsRaisedWithSuccessCodeAndText()
		{
			ClientProcessFinishedEventArgs raised = null;
			server.ClientProcessFinished += (sender, e) => raised = e;
			Connect();

			Assert.True(client.SendClientProcessFinished(false, 3, "Install Error"));
			Assert.False(raised.Success);
			Assert.Equal(3, raised.ErrorCode);
			Assert.Equal("Install Error", raised.ErrorMessage);

			// A proxy without a last error passes null as the text.
			Assert.True(client.SendClientProcessFinished(true, 0, null));
			Assert.True(raised.Success);
			// A null text arrives at the server as an empty string, not as null.
			Assert.Equal("", raised.ErrorMessage);
		}

		[Fact]
		public void AnalyticsUpdateIsRaised()
		{
			string raised = null;
			server.AnalyticsUpdate += (sender, e) => raised = e.AnalyticsData;

			Assert.True(Connect().SendAnalyticsUpdate("installs=1"));

			Assert.Equal("installs=1", raised);
		}

		[Fact]
		public void ServerTakesTheNextClientAfterOneCloses()
		{
			// The first client disconnects, and a second client on the same pipe name must still
			// be answered, so the server has to go back to waiting for a connection.
			Connect().CloseIpcClient();

			IpcClient next = new IpcClient(logger);
			Assert.True(next.OpenIpcClient(pipeName));
			Assert.True(next.SendWaitProgressUpdate(100, 2));
			next.CloseIpcClient();
		}

		[Fact]
		public void ClientAnswersFalseWhenNoServerListens()
		{
			Stopwatch watch = Stopwatch.StartNew();

			Assert.False(client.OpenIpcClient(pipeName));
			Assert.False(client.SendWaitProgressUpdate(20, 1));
			Assert.False(client.SendClientProcessFinished(true, 0, "None"));

			// Each failed call has to give up quickly; the three together must finish within
			// fifteen seconds.
			Assert.True(watch.Elapsed < TimeSpan.FromSeconds(15));
		}

		[Fact]
		public void ClientAnswersFalseWhenTheServerHasGone()
		{
			Connect();
			// The client still holds its connection here, so the sends below fail against a server
			// that has closed its end.
			server.CloseIpcServer();
			serverOpen = false;
			Stopwatch watch = Stopwatch.StartNew();

			Assert.False(client.SendWaitProgressUpdate(20, 1));
			Assert.False(client.SendClientProcessFinished(true, 0, "None"));

			Assert.True(watch.Elapsed < TimeSpan.FromSeconds(15));
		}
	}
}
