// The program's start run as a person runs it: a fresh player data folder, commands on standard input, all it printed back.
// A test may serve a player of its own: the server stand-in's data files with its changes written over player.json.
using System;
using System.Diagnostics;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using Xunit;

public sealed class Game : IDisposable
{
    /// <summary>
    /// A folder of its own per instance, so tests that run in parallel never share player data.
    /// </summary>
    private readonly string _folder = Path.Combine(Path.GetTempPath(), "mma-tests-" + Guid.NewGuid().ToString("N"));
    private string _serverData;

    public void Dispose()
    {
        if (Directory.Exists(_folder)) Directory.Delete(_folder, true);
    }

    // The served player, changed by the test (e.g. p["CountableItems"][0]["Count"] = 10).
    public Game Player(Action<JsonNode> change)
    {
        // Under the test's folder, so Dispose deletes the served player with everything else.
        _serverData = Path.Combine(_folder, "server");
        Directory.CreateDirectory(_serverData);
        string served = Path.Combine(AppContext.BaseDirectory, "GameServerData");
        File.Copy(Path.Combine(served, "storage.json"), Path.Combine(_serverData, "storage.json"), true);
        // The served player.json may carry comments. ToJsonString writes the changed player back
        // without them.
        var options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip };
        JsonNode player = JsonNode.Parse(File.ReadAllText(Path.Combine(served, "player.json")), null, options);
        change(player);
        File.WriteAllText(Path.Combine(_serverData, "player.json"), player.ToJsonString());
        return this;
    }

    // Starts the game, waits for the main screen, runs the commands and quits; returns standard output and error.
    public string Run(params string[] commands)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Start.dll"))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false
        };
        start.Environment["MMA_DATA_PATH"] = Path.Combine(_folder, "data");
        if (_serverData != null) start.Environment["MMA_SERVER_DATA"] = _serverData;
        using (Process process = Process.Start(start))
        {
            // Both streams are read before any command is written, so the child never blocks on a
            // full output pipe while this side waits on it.
            var error = process.StandardError.ReadToEndAsync();
            var output = process.StandardOutput.ReadToEndAsync();
            foreach (string command in commands) process.StandardInput.WriteLine(command);
            // Closing input is the end of the commands.
            process.StandardInput.Close();
            // 180000 ms is three minutes.
            Assert.True(process.WaitForExit(180000));
            Assert.Equal(0, process.ExitCode);
            // Error follows all of output; the two are not interleaved.
            return output.Result + error.Result;
        }
    }
}
