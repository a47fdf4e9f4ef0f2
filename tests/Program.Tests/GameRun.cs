using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// Runs the game as a person would: the server stand-in on a free port of 127.0.0.1, then the game
/// through the host example, fed a script of typed lines, with its saved files in a folder of its
/// own. Each run is a new process, so no state is shared between tests.
/// </summary>
public sealed class GameRun : IDisposable
{
	private readonly Process server;
	private readonly StringBuilder serverLog = new StringBuilder();

	public readonly string DataPath = Path.Combine(Path.GetTempPath(), "program-tests-" + Guid.NewGuid().ToString("N"));

	public int Port { get; }

	private readonly StringBuilder errors = new StringBuilder();

	public GameRun()
	{
		// The game reads a server's port as a short, so the port is a free one below 32768.
		for (Port = 20000 + Random.Shared.Next(12000); ; Port++)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, Port);
			try
			{
				probe.Start();
				probe.Stop();
				break;
			}
			catch (SocketException)
			{
			}
		}
		Directory.CreateDirectory(DataPath);
		server = Start("GameServer.dll");
		server.StartInfo.Environment["GAME_SERVER_PORT"] = Port.ToString();
		ManualResetEventSlim listening = new ManualResetEventSlim();
		server.OutputDataReceived += (sender, e) =>
		{
			lock (serverLog)
			{
				serverLog.AppendLine(e.Data);
			}
			if (e.Data != null && e.Data.Contains("listening"))
			{
				listening.Set();
			}
		};
		server.Start();
		server.BeginOutputReadLine();
		server.BeginErrorReadLine();
		listening.Wait(TimeSpan.FromSeconds(30));
	}

	/// <summary>The server's log so far.</summary>
	public string ServerLog
	{
		get
		{
			lock (serverLog)
			{
				return serverLog.ToString();
			}
		}
	}

	/// <summary>What this run's game and server wrote to standard error (the engine's log).</summary>
	public string Errors
	{
		get
		{
			lock (errors)
			{
				return errors.ToString();
			}
		}
	}

	/// <summary>Types a line on the server stand-in's console, e.g. `on connect info "Hello"`.</summary>
	public void Tell(string line)
	{
		server.StandardInput.WriteLine(line);
		server.StandardInput.Flush();
	}

	/// <summary>Plays the script (host example lines) and returns what the host printed.</summary>
	public string Play(params string[] lines)
	{
		Process game = Start("UnityPlayer.dll");
		game.StartInfo.Environment["GAME_SERVER_LIST"] = "Local:127.0.0.1:" + Port + ":0,0,0";
		game.StartInfo.Environment["UNITY_PERSISTENT_DATA_PATH"] = DataPath;
		game.Start();
		game.BeginErrorReadLine();
		game.StandardInput.Write(string.Join("\n", lines) + "\nquit\n");
		game.StandardInput.Close();
		string output = game.StandardOutput.ReadToEnd();
		if (game.WaitForExit(120000))
		{
			// Once the game has ended, this waits for the last of its error lines to be read.
			game.WaitForExit();
		}
		// The server logs each frame as it reads it: wait until its log has taken the last ones.
		for (int length = -1; length != ServerLog.Length; Thread.Sleep(300))
		{
			length = ServerLog.Length;
		}
		return output;
	}

	private Process Start(string program)
	{
		string folder = AppContext.BaseDirectory;
		ProcessStartInfo info = new ProcessStartInfo("dotnet")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			UseShellExecute = false,
			WorkingDirectory = folder,
		};
		info.ArgumentList.Add("exec");
		info.ArgumentList.Add("--runtimeconfig");
		info.ArgumentList.Add(Path.Combine(folder, "Program.Tests.runtimeconfig.json"));
		info.ArgumentList.Add(Path.Combine(folder, program));
		Process process = new Process { StartInfo = info };
		process.ErrorDataReceived += (sender, e) =>
		{
			lock (errors)
			{
				errors.AppendLine(e.Data);
			}
		};
		return process;
	}

	public void Dispose()
	{
		try
		{
			server.Kill(true);
		}
		catch (InvalidOperationException)
		{
		}
		Directory.Delete(DataPath, true);
	}
}
