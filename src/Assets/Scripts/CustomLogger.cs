/*
 * Routes the Obravel logger's output to Unity's console. Initialize installs a CustomLogger
 * created with level None, and each method forwards its text to the matching Debug call.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using Obravel.Logger;

public class LogClient
{
	public static void Initialize()
	{
		Obravel.Logger.Log.Logger = new CustomLogger(Obravel.Logger.LogLevel.None);
	}
}

public class CustomLogger : Obravel.Logger.ILog
{
	public CustomLogger(Obravel.Logger.LogLevel level)
	{
		Level = level;
	}

	public Obravel.Logger.LogLevel Level { get; private set; }

	public void LogDebug(string text)

	{
		// Debug text reaches the console only in development builds, so it is dropped in release
		// players.
		if (Debug.isDebugBuild)
		{
			Debug.Log(text);
		}
	}

	public void Log(string text)
	{
		Debug.Log(text);
	}

	public void LogWarning(string text)
	{
		Debug.LogWarning(text);
	}

	public void LogError(string text)
	{
		Debug.LogError(text);
	}
}
