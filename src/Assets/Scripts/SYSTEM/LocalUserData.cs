/*
 * Keeps a device token and a user secret in PlayerPrefs. The token is a GUID created on first read
 * and reused after that. The secret counts as valid for three hours after it is set; after that it
 * reads as empty while staying stored.
 */
using System;
using UnityEngine;
using Obravel.Logger;

public static class LocalUserData
{
	private static string GenToken()
    {
        var newToken = Guid.NewGuid().ToString();
        PlayerPrefs.SetString("Token", newToken);
        // Saving straight away keeps the token even if the app exits before PlayerPrefs would
        // otherwise write.
        PlayerPrefs.Save();
        Log.w("New token generated: {0}.", newToken);

        return newToken;
    }



    public static string DeviceToken
    {
        get
        {
            string token = PlayerPrefs.GetString("Token");
            if (string.IsNullOrEmpty(token))
            {
                token = GenToken();
            }
            Log.d("Get token: {0}.", token);

            return token;
        }
    }

    public static bool TokenExpired
    {
        get
        {
            // If TimeEnd is missing it reads as "0", so the secret counts as expired. A value that
            // is not a number makes Int64.Parse throw.
            long endTime = Int64.Parse(PlayerPrefs.GetString("TimeEnd", "0"));

            return endTime < DateTime.Now.Ticks;
        }
    }
    public static string UserSecret
    {
        get
        {
            if (TokenExpired)
                return string.Empty;

            return PlayerPrefs.GetString("UserSecret", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("UserSecret", value);
            // The expiry is stored as local-time ticks three hours ahead, for comparison with
            // DateTime.Now in TokenExpired.
            PlayerPrefs.SetString("TimeEnd", DateTime.Now.AddHours(3).Ticks.ToString());
        }
    }
}
