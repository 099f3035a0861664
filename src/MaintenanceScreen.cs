/*
 * Shows a maintenance countdown and polls the server until it reports online. Init blocks
 * connections, sets the deadline and starts two repeating invokes: a one-second timer and a
 * 60-second status check. The timer also requests a check at 10 and 0 seconds. An online response
 * unblocks connections, stops both invokes, reloads the game and closes the screen.
 */
using System;
using Assets.Scripts.Tools;
using Assets.Scripts.Tools.ServerStatus;
using UnityEngine;

public class MaintenanceScreen : CommunityNews
{
    [SerializeField]
    private UILabel MaintenanceTime;

    private int secondsLeft;
    private const float CheckServerTimeSeconds = 60f;
    /// <summary>
    /// Prevents overlapping status requests; both the success and the error callbacks clear it.
    /// </summary>
    private bool checkingServerState = false;

    public void Init(DateTime dateTime)
    {
        CredentialsManager.IsConnectionBlocked = true;
        UpdateDateTime(dateTime);


        InvokeRepeating("UpdateTimer", 0f, 1f);
        InvokeRepeating("CheckServerState", 0f, CheckServerTimeSeconds);
       

        if (Singleton<NewsManager>.Instance.CommunityNews.Count == 0)
        {
            // Removing the handler before adding it keeps a repeated Init from subscribing twice;
            // Close removes it.
            Singleton<LoadingManager>.Instance.OnGotFeedData -= this.ResetFeedsTable;
            Singleton<LoadingManager>.Instance.OnGotFeedData += this.ResetFeedsTable;
        }
    }

    public void UpdateDateTime(DateTime dateTime)
    {
        // Example: a deadline 90.4 seconds away gives (int)91.4 = 91, so the truncated fraction
        // rounds up instead of showing one second too few.
        secondsLeft = (int)((dateTime - DateTime.UtcNow).TotalSeconds + 1);
    }


    private void ResetFeedsTable()
    {
        this.ResetData(true);
    }

    public override void RefreshScreen()
    {
    }


    private void UpdateTimer()
    {
        if (secondsLeft > 0)
        {
            MaintenanceTime.text = I2.Loc.ScriptLocalization.Screens_Maintenance.Estimated_Time + Util.IntToTimeString(secondsLeft);
        }
        else
        {
            MaintenanceTime.text = I2.Loc.ScriptLocalization.Screens_Maintenance.Time_elapsed;
        }
        // The decrement follows the display, so the first tick shows the full count. Below zero
        // the count keeps falling while the elapsed text stays.
        secondsLeft--; ;

        // These extra checks fire only at exactly 10 and 0, so after that only the 60-second check
        // remains.
        if (secondsLeft == 10 || secondsLeft == 0)
        {
            CheckServerState();
        }
    }

    void CheckServerState()
    {
        if (checkingServerState)
            return;

        checkingServerState = true;
        RequestHelper.GetServerStatus(response =>
        {
            switch (response.Status)
            {
                case ServerStatus.Online:
                    {
                        EnterTheGame();
                    }
                    break;
                case ServerStatus.Maintenance:
                    {
                        // Maintenance and Offline both restart the countdown from the server's new
                        // estimate.
                        UpdateDateTime(response.EstimateTime);
                    }
                    break;
                case ServerStatus.Offline:
                    {
                        UpdateDateTime(response.EstimateTime);
                    }
                    break;
            }
            checkingServerState = false;
        }, () =>
        {
            Obravel.Logger.Log.e("[MaintainceScreen] Error retrieving server status");
            checkingServerState = false;
        });
    }

    void EnterTheGame()
    {
        CredentialsManager.IsConnectionBlocked = false;
        // Stops both repeating invokes so no timer or status check runs after the screen closes.
        CancelInvoke();
        Singleton<LoadingManager>.Instance.SplashReloadGame();
        Close();
    }

    
    public override void Close()
    {
        if (Singleton<LoadingManager>.Instance != null)
        {
            Singleton<LoadingManager>.Instance.OnGotFeedData -= ResetFeedsTable;
        }
        base.Close();
    }
}
