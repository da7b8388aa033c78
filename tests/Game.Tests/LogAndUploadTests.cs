/*
 * Checks log rotation and the batched BI log uploader against local files and a local HTTP
 * listener.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using com.velvadex.sdk.bilog.UploadLogLib;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class LogAndUploadTests
{
	[Fact]
	public void LogFileBacksUpThePreviousLogAndClearsTheErrorFlagOnTheNextStart()
	{
		TestGame.Boot();
		string logs = Path.Combine(EntryPoint.Instance.AssetsPath, "logs");
		// Logging an error creates the has-error flag file.
		Debug.LogError("before rotation");
		Assert.True(File.Exists(Path.Combine(logs, "has-error")));

		GameObject second = new GameObject("ECLogFile");
		// WriteLogFile is off only while AddComponent runs. The checks below show that a second
		// ECLogFile moves the old log to backup, starts a fresh log with system info and removes
		// the flag.
		EntryPoint.Instance.WriteLogFile = false;
		second.AddComponent<ECLogFile>();
		EntryPoint.Instance.WriteLogFile = true;
		Assert.Contains("[error] before rotation", File.ReadAllText(Path.Combine(logs, "backup", "gamelog.txt")));
		string log = File.ReadAllText(Path.Combine(logs, "gamelog.txt"));
		Assert.DoesNotContain("before rotation", log);
		Assert.Contains("[systeminfo]", log);
		Assert.False(File.Exists(Path.Combine(logs, "has-error")));
		Object.DestroyImmediate(second);
	}

	[Fact]
	public async Task UploadLogDeliversABatchAndKeepsItWhenTheUploadFails()
	{
		TestGame.Lua();
		string store = Path.Combine(EntryPoint.Instance.AssetsPath, "biLogs.txt");
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		// Binds and releases a loopback port for the HTTP listener to use.
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		using (HttpListener http = new HttpListener())
		{
			http.Prefixes.Add("http://127.0.0.1:" + port + "/");
			http.Start();
			UploadLog.UnInit();
			// UnInit leaves earlier pending entries in the store file; the file is deleted so that
			// later checks see only this test's entries.
			Assert.Contains("10025----10026----10027", File.ReadAllText(store));
			File.Delete(store);
			Assert.True(UploadLog.Init("game7", "http://127.0.0.1:" + port + "/log"));
			try
			{
				for (int i = 0; i < 20; i++)
					BiLogUploader.UploadLog("1002" + i + "&<");
				HttpListenerContext got = await http.GetContextAsync().WaitAsync(TimeSpan.FromSeconds(15));
				Assert.Equal("game7", got.Request.QueryString["gameId"]);
				// All 20 entries arrive as one request, joined with CRLF, and the & and <
				// characters survive the query string.
				Assert.Equal(string.Join("\r\n", Enumerable.Range(0, 20).Select(i => "1002" + i + "&<")), got.Request.QueryString["msg"]);
				got.Response.Close();
				// On an IOException ReadShared returns text that still contains 100219, so the
				// spin keeps waiting while the file is locked.
				Assert.True(SpinWait.SpinUntil(() => !ReadShared(store).Contains("100219"), 5000), "delivered batch still stored");

				for (int i = 0; i < 20; i++)
					BiLogUploader.UploadLog("3003" + i);
				for (int attempt = 0; attempt < 2; attempt++)
				{
					got = await http.GetContextAsync().WaitAsync(TimeSpan.FromSeconds(15));
					// Both failed attempts start with the first entry, so the same batch is
					// retried rather than dropped.
					Assert.StartsWith("30030\r\n", got.Request.QueryString["msg"]);
					got.Response.StatusCode = 500;
					got.Response.Close();
				}
			}
			finally
			{
				UploadLog.UnInit();
			}
			string kept = File.ReadAllText(store);
			// After two HTTP 500 responses and UnInit, the first and last entries of the failed
			// batch are still in the store file.
			Assert.Contains("30030", kept);
			Assert.Contains("300319", kept);
			MsgPersistent saved = new MsgPersistent();
			// The round trip covers CRLF, quotes, & and < in one node.
			saved.setNode(0, "<3003 & 3004>\r\n\"3005\"");
			saved.saveData();
			MsgPersistent loaded = new MsgPersistent();
			loaded.loadData();
			Assert.Equal("<3003 & 3004>\r\n\"3005\"", loaded.getNode(0));
		}
	}

	static string ReadShared(string path)
	{
		try
		{
			return File.ReadAllText(path);
		}
		catch (IOException)
		{
			return "100219";
		}
	}
}
