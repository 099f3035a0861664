/*
 * Records exceptions that Unity reports as JSON log files on the device and posts each file to a
 * server URI, deleting it once the post succeeds. A single instance is made through Initialize and
 * hooks Unity's log callback; exception messages go through WriteLog, which builds an entry,
 * writes it to the Logs folder and starts an upload at once. When logging starts, files left in
 * the folder from earlier runs are uploaded one by one before any of them is dropped from the
 * local list. Upload results come back through callbacks, so file deletion and the next upload
 * happen only after the POST ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;
using UniRx;
using Obravel.Logger;

public class LogWriter
{
    /// <summary>
    /// Set once by Initialize and never replaced.
    /// </summary>
    public static LogWriter currentLogWritter { get; private set; }

    /// <summary>
    /// A second call only logs an error, so the arguments of later calls are ignored and the first
    /// instance keeps its settings.
    /// </summary>
    public static void Initialize(bool startLogging, Uri serverSendUri)
    {
        if (currentLogWritter == null)
        {
            currentLogWritter = new LogWriter(startLogging, serverSendUri);
        }
        else
        {
            Log.e("[LogWriter] Log writter was initialized, not reinit");
        }
    }
    
    #region LogWriterContent

    /// <summary>
    /// True once Init has run, so the sweep of leftover files happens at most once per instance.
    /// </summary>
    private bool isInited;
    private bool IsWritingLogs;
    private Uri serverSendLogsUri;
    private const string logsDirName = "Logs";
    private string logPath;
    /// <summary>
    /// Number of recent stack traces kept in logsQueue for skipping repeats.
    /// </summary>
    private int logsCheckCount = 3;
    private Queue<string> logsQueue = new Queue<string>();
    private object _lock = new object();
    private string deviceInfo = string.Empty;

    /// <summary>
    /// The log callback is hooked even when startLogging is false; HandleUnityLog then drops every
    /// message until IsWritingLogs is set.
    /// </summary>
    private LogWriter(bool startLogging, Uri serverSendUri)
    {
        serverSendLogsUri = serverSendUri;
        IsWritingLogs = startLogging;
        if (startLogging)
        {
            Init();
        }
        Application.logMessageReceived += HandleUnityLog;
    }

    /// <summary>
    /// Built lazily under Application.persistentDataPath, and the folder is created on first use,
    /// so callers can write into it right away.
    /// </summary>
    private string LogPath
    {
        get
        {
            if (string.IsNullOrEmpty(logPath))
            {
                logPath = Path.Combine(Application.persistentDataPath, logsDirName);
                if (!Directory.Exists(logPath))
                {
                    Directory.CreateDirectory(logPath);
                }
            }
            return logPath;
        }
    }

    /// <summary>
    /// Uploads files from earlier sessions; the new instance has not written any files yet at this
    /// point.
    /// </summary>
    private void Init()
    {
        isInited = true;
        SendLogFilesToServer();
    }

    ~LogWriter()
    {
        Application.logMessageReceived -= HandleUnityLog;
    }
	
    #region IsWriteLogs

    private void StartWritingLogs()
    {
        IsWritingLogs = true;
        if (!isInited)
        {
            Init();
        }
    }

    private void StopWritingLogs()
    {
        IsWritingLogs = false;
    }

    #endregion IsWriteLogs

    #region LogWriter

    /// <summary>
    /// Only LogType.Exception messages are written; logs, warnings and errors from Unity are
    /// ignored here.
    /// </summary>
    private void HandleUnityLog(string logString, string stackTrace, LogType type)
    {
        if (!IsWritingLogs)
        {
            return;
        }
        if (type == LogType.Exception)
        {
            WriteLog(logString, stackTrace, type);
        }
    }

    /// <summary>
    /// Public entry point that skips the capture filter, so any log type can be written by calling
    /// it directly.
    /// </summary>
    public void WriteLog(string logString, string stackTrace, LogType type)
    {
        // Skips the entry if any of the last three written traces contains this one. An empty
        // stackTrace is contained in every string, so once the queue holds anything, entries with
        // empty traces are skipped.
        if (logsQueue.FirstOrDefault(st => st.Contains(stackTrace)) != null) //повтор
            return;
        // Branch and the version numbers below are fixed literals, so every entry reports branch
        // Beta and version 0.6.16 build 295.
        LogData.Branch currectBranch = LogData.Branch.Beta;
        var dateTimeNow = Obravel.Common.CustomDate.DateTimeFromSeconds(Obravel.Common.CustomDate.Now);
        // The user id is 0 when no account is loaded.
        LogData.LogEntry logEntry = new LogData.LogEntry(GetLogLevel(type), 
            currectBranch, 
            dateTimeNow, 
            SystemInfo.deviceModel,
            (AccountState.User == null) ? 0 : AccountState.User.Id, 
            GetPlatform(), 
            GetOS(), 
            0, //major
            6, //minor
            16, //patch
            295, //build
            new Dictionary<string, string>{
                { "Stack Trace", stackTrace},
                { "Device Info", DeviceInfo }
            });
        // Split always returns at least one element, so lastTrace ends up as the first line of the
        // trace, or empty when there is no trace.
        var trace = stackTrace.Split('\n');
        string lastTrace = string.Empty;
        if (trace.Length > 0)
        {
            lastTrace = trace[0];
        }
        logEntry.Text = logString + "\n" + lastTrace;

        // The name is built from unpadded time fields down to the second, so two entries in the
        // same second share a path, and the second write replaces the first.
        string path = Path.Combine(LogPath, string.Format("D{0}_{1}_{2}T{3}_{4}_{5}", 
            dateTimeNow.Year, 
            dateTimeNow.Month, 
            dateTimeNow.Day,
            dateTimeNow.Hour, 
            dateTimeNow.Minute, 
            dateTimeNow.Second) + ".txt");

        try
        {
            string jsonString = JsonWriter.Serialize(logEntry);
            // Opened with append set to false, so an existing file of the same name is
            // overwritten.
            using (StreamWriter fil = new StreamWriter(path, false))
            {
                fil.Write(jsonString);
            }
            // The trace is remembered only after a successful write; the oldest is dropped once
            // more than logsCheckCount are held.
            logsQueue.Enqueue(stackTrace);
            if (logsQueue.Count > logsCheckCount)
            {
                logsQueue.Dequeue();
            }
        }
        catch (Exception)
        {
            Log.e("[LogWriter] Write log exception");
        }

        // The upload is attempted even when the write failed; reading the missing file then fails
        // and the callback gets false.
        SendFileLogToServer(path, (result) => { 
            if (result)
            {
                try
                {
                    File.Delete(path);
                }
                catch (Exception)
                {
                    Log.e("[LogWriter] Delete file exception");
                }
            }
        });
    }

    /// <summary>
    /// The empty observable runs on the thread pool and its result is observed on the main thread,
    /// so WriteLog and its Unity calls run on the main thread whichever thread calls this.
    /// </summary>
    public void WriteLogThreaded(string logString, string stackTrace, LogType type)
    {
        Observable.Start(() => Unit.Default, Scheduler.ThreadPool)
            .ObserveOnMainThread()
            .Subscribe(u => { WriteLog(logString, stackTrace, type); });
    }

    /// <summary>
    /// Any other LogType, such as Assert, falls through to Error.
    /// </summary>
    private LogData.LogLevel GetLogLevel(LogType logType)
    {
        switch (logType)
        {
            case LogType.Log:
                return LogData.LogLevel.Information;
            case LogType.Warning:
                return LogData.LogLevel.Warning;
            case LogType.Error:
                return LogData.LogLevel.Error;
            case LogType.Exception:
                return LogData.LogLevel.Crash;

            default:
                return LogData.LogLevel.Error;

        }
    }

    /// <summary>
    /// Every platform other than Android and iPhone, including standalone builds, is reported as
    /// UnityEditor.
    /// </summary>
    public static LogData.PlatformType GetPlatform()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                return LogData.PlatformType.Android;
            case RuntimePlatform.IPhonePlayer:
                return LogData.PlatformType.iOS;
            default:
                return LogData.PlatformType.UnityEditor;
        }
    }

    /// <summary>
    /// Characters that are not allowed in file names or paths become '_', and leading or trailing
    /// spaces and underscores are trimmed, e.g. "A/B " becomes "A_B " and then "A_B".
    /// </summary>
    private string GetOS()
    {
        var invalids = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());
        char[] charArr = invalids.ToCharArray();
        string os = SystemInfo.operatingSystem;
        foreach (char ch in charArr)
        {
            os = os.Replace(ch, '_');
        }
        return os.Trim(new char[] { ' ', '_' });
    }

    #endregion LogWriter

    #region Server-sending

    private Dictionary<string, string> logsParameters;
    private Dictionary<string, string> LogsParameters
    {
        get
        {
            if (logsParameters == null)
            {
                logsParameters = new Dictionary<string, string>();
                logsParameters.Add("Content-Type", "application/json");
            }
            return logsParameters;
        }
    }

    /// <summary>
    /// With no URI there is nothing to send, so leftover files stay on disk.
    /// </summary>
    private void SendLogFilesToServer()
    {
        if (serverSendLogsUri == null)
        {
            return;
        }
        List<FileInfo> logsList = null;
        try
        {
            DirectoryInfo di = new DirectoryInfo(LogPath);
            // If listing fails, logsList stays null and SendLastListFile returns at once.
            logsList = di.GetFiles().ToList();
        }
        catch (Exception e)
        {
            Log.e("[LogWritter] Exception on getting files sending: " + e.Message);
        }
        SendLastListFile(logsList);
    }

    /// <summary>
    /// Sends the list from its end. Each next step starts only from the previous upload's callback,
    /// so at most one upload from the list runs at a time.
    /// </summary>
    private void SendLastListFile(List<FileInfo> logsList)
    {
        if (logsList == null || logsList.Count == 0)
        {
            return;
        }
        FileInfo fileSending = logsList.Last();
        if (fileSending != null)
        {
            SendFileLogToServer(fileSending.FullName, (result) => {
                if (result) //удаляем и делаем следующий
                {
                    try
                    {
                        File.Delete(fileSending.FullName);
                    }
                    catch (Exception e)
                    {
                        Log.e("[LogWritter] Exception on deleting log file after sending: " + e.Message);
                    }
                }
                // The file is removed from the list whether or not it was sent, so a failed file
                // stays on disk and is tried again only by a later sweep.
                logsList.RemoveAt(logsList.Count - 1);
                SendLastListFile(logsList);
            });

        }
        else
        {
            Log.e("[LogWritter] The last file sending is null");
            logsList.RemoveAt(logsList.Count - 1);
            SendLastListFile(logsList);
        }
    }

    /// <summary>
    /// Reports true through result after a successful POST and false on a read failure, a missing
    /// URI, a timeout or a WWW error.
    /// </summary>
    private void SendFileLogToServer(string fileFullName, Action<bool> result)
    {
        byte[] bytes = null;
        try
        {
            var text = File.ReadAllText(fileFullName);
            bytes = System.Text.Encoding.UTF8.GetBytes(text);
        }
        catch (Exception e)
        {
            Log.e("[LogWriter] Reading text exception: " + e.Message);
        }
        if (bytes == null || serverSendLogsUri == null)
        {
            result(false);
            return;
        }
        // The file text is posted as UTF-8 JSON, and a request that takes longer than 4 seconds
        // raises TimeoutException.
        ObservableWWW.PostWWW(serverSendLogsUri.ToString(), 
            bytes, 
            new Dictionary<string, string> { 
                { "Content-Type", "application/json" }, 
                { "Accepts", "application/json" } })
            .Timeout(TimeSpan.FromSeconds(4f))
            .CatchIgnore((TimeoutException exception) =>
            {
                Log.e("[LogWritter] Timeout exception while sending log file: " + fileFullName);
                result(false);
            })
            .CatchIgnore((WWWErrorException ex) =>
            {
                Log.e("[LogWritter] Exception on sending log file: " + fileFullName);
                result(false);
            })
            .CatchIgnore((Exception exception) =>
            {
                Log.e("[LogWritter] Exception on sending log file: " + (exception == null ? string.Empty : exception.Message));
            })
            .Subscribe(www => {
                result(true);
            });
    }  

    #endregion Server-sending

    /// <summary>
    /// Collected from SystemInfo on first use and cached, then added to every entry as "Device
    /// Info".
    /// </summary>
    private string DeviceInfo
    {
        get
        {
            if (string.IsNullOrEmpty(deviceInfo))
            {
                var deviceInfoBuilder = new System.Text.StringBuilder();
                deviceInfoBuilder.Append("DeviceUID: " + UnityEngine.SystemInfo.deviceUniqueIdentifier + "\n");
                deviceInfoBuilder.Append("DeviceName: " + UnityEngine.SystemInfo.deviceName + "\n");
                deviceInfoBuilder.Append("DeviceModel: " + UnityEngine.SystemInfo.deviceModel + "\n");
                deviceInfoBuilder.Append("MemorySize: " + UnityEngine.SystemInfo.systemMemorySize + "\n");
                deviceInfoBuilder.Append("GraphicsDeviceName: " + UnityEngine.SystemInfo.graphicsDeviceName + "\n");
                deviceInfoBuilder.Append("GraphicsSize: " + UnityEngine.SystemInfo.graphicsMemorySize + "\n");
                deviceInfoBuilder.Append("ProcessorType: " + UnityEngine.SystemInfo.processorType + "\n");
                deviceInfoBuilder.Append("ProcessorNCores: " + UnityEngine.SystemInfo.processorCount + "\n");
                deviceInfoBuilder.Append("ProcessorFrequency: " + UnityEngine.SystemInfo.processorFrequency + "\n");
                deviceInfo = deviceInfoBuilder.ToString();
            }
            return deviceInfo;
        }
    }

    #endregion LogWriterContent
}
