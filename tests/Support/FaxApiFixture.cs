using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using SELVILOR.SDK.Fax;
using Xunit;

namespace Tests.Support
{
	/// <summary>
	/// Runs the fax service stand-in (stubs/FaxApi, copied to the test output by the project reference) on a free loopback
	/// port, started afresh from its data file, and points FaxInterface at it; other interfaces' templates can be set from
	/// <see cref="RestUrlTemplate"/>. Test classes join with <c>[Collection("FaxApi")]</c> and share one stand-in, so they
	/// create the data they change. A file that needs a stand-in of its own declares its own collection the same way as
	/// FaxApiCollection below. Such collections run alone, since the SDK's URL templates are static.
	/// </summary>
	public sealed class FaxApiFixture : IDisposable
	{
		readonly Process process;

		public string RestUrlTemplate { get; }

		public FaxApiFixture()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			process = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FaxApi.exe") + "\" " + port)
				{ UseShellExecute = false, RedirectStandardOutput = true });
			// It tells when it listens (or ends); its output is read on to the end so that it never blocks writing.
			var listening = new ManualResetEventSlim();
			process.OutputDataReceived += (s, e) => { if (e.Data == null || e.Data.StartsWith("FaxApi listening")) listening.Set(); };
			process.BeginOutputReadLine();
			if (!listening.Wait(30000) || process.HasExited)
			{
				Dispose();
				throw new InvalidOperationException("FaxApi did not start.");
			}
			RestUrlTemplate = "http://127.0.0.1:" + port + "/REST/{0}/json";
			FaxInterface.RestUrlTemplate = RestUrlTemplate;
		}

		public void Dispose()
		{
			if (!process.HasExited)
				process.Kill();
			process.WaitForExit();
			process.Dispose();
		}
	}

	[CollectionDefinition("FaxApi", DisableParallelization = true)]
	public class FaxApiCollection : ICollectionFixture<FaxApiFixture>
	{
	}
}
