// The program's start, run as a person runs it with its input closed: the first scene's managers load the player's gym from the
// game server stand-in and open the main screen; a second run starts from the storage and player prefs that the first one saved.
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

public class StartTests : IDisposable
{
    private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "mma-tests-" + Guid.NewGuid().ToString("N"));

    public void Dispose()
    {
        if (Directory.Exists(_dataPath)) Directory.Delete(_dataPath, true);
    }

    [Fact]
    public void StartLoadsThePlayersGymOntoTheMainScreenAndAgainFromWhatItSaved()
    {
        string first = RunStart();
        Assert.Contains("Screens/Splash/loading_finishing", first);
        Assert.Contains("/Main/gymNameLabel \"Iron Den\"", first);
        Assert.Contains("/Main/goldLabel \"5,000\"", first);
        Assert.Contains("/Main/rosterLabel \"2/4\"", first);
        Assert.Contains("[GameServer] RestingFighters", first);

        string second = RunStart();
        Assert.Matches(@"GET /SyncStorage\?version=\d+ +-> 200 \(0 bytes\)", second);
        Assert.Contains("/Main/gymNameLabel \"Iron Den\"", second);
        Assert.Equal(DeviceToken(first), DeviceToken(second));
    }

    private string RunStart()
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Start.dll"))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false
        };
        start.Environment["MMA_DATA_PATH"] = _dataPath;
        using (Process process = Process.Start(start))
        {
            process.StandardInput.Close();
            var error = process.StandardError.ReadToEndAsync();
            string output = process.StandardOutput.ReadToEnd();
            Assert.True(process.WaitForExit(120000));
            Assert.Equal(0, process.ExitCode);
            return output + error.Result;
        }
    }

    private static string DeviceToken(string log)
    {
        return Regex.Match(log, @"Photon\.Authenticate \(230\) \{.*?225: ([^,]+),").Groups[1].Value;
    }
}
