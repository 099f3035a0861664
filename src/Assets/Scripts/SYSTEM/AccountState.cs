/*
 * Static state for the signed-in account plus platform and version strings used when talking to
 * the server. UpdateUserInfo must run before UpdateUserLogins, because the latter dereferences the
 * stored user without a check. RoomName joins the device token from LocalUserData with
 * DefinePlatform, while SendVersion uses the platform actually detected at runtime.
 */
using System;
using System.Linq;
using Common.Operations.RequestAndResponse;
using Common.Types;
using Common.Constants;
using Assets.Scripts.User;
using Common.Operations.DataTransferObjects.Clan;
using System.Security.Cryptography;
using System.Text;

public static class AccountState
{
    private static UserInfo _user;
	private static UserInfo _userInfo;
    private static string _token;

    public static string RoomName
    {
        get
        {
            return String.Format("room_{0}_{1}", LocalUserData.DeviceToken, DefinePlatform);
        }
    }

    public static DevicePlatformType DefinePlatform
    {
        get 
        {
            // This returns Android on every platform, unlike CurrentPlatform, which checks the
            // runtime.
            return DevicePlatformType.Android;
        }
    }


    public static DevicePlatformType CurrentPlatform
    {
        get
        {
            switch(UnityEngine.Application.platform)
            {
            case UnityEngine.RuntimePlatform.IPhonePlayer:
                return DevicePlatformType.Ios;
            case UnityEngine.RuntimePlatform.Android:
                return DevicePlatformType.Android;
            case UnityEngine.RuntimePlatform.WP8Player:
                return DevicePlatformType.WP8;
            default:
                // Any runtime other than iPhone, Android or WP8, such as the editor, maps to
                // Unity.
                return DevicePlatformType.Unity;
            }
        }
    }


    public static UserInfo User
    {
        get { return _userInfo; }
    }

    public static void CreateOfflineUser()
    {
    }

    public static void UpdateUserInfo(UserInfoResponse response)
	{
		if (_userInfo != null)
		{
			// An earlier user is only warned about, then replaced.
			Obravel.Logger.Log.w("User info overwrite");
		}
		
		_userInfo = new UserInfo(response);
	}

    public static void UpdateUserLogins(UserInfoResponse response)
	{
        // This throws if UpdateUserInfo has not been called yet.
        _userInfo.logins = UserInfoResponseExt.GetLogins(response).ToList();
    }

    public static string ByteArrayToString(byte[] bytes)
    {
        if (bytes == null)
            return null;

        // Each byte becomes two lowercase hex digits, so {0x0A, 0xFF} gives "0aff". A null array
        // gives null and an empty array gives an empty string.
        var hex = new StringBuilder(bytes.Length * 2);
        foreach (byte b in bytes)
            hex.AppendFormat("{0:x2}", b);
        return hex.ToString();
    }

    public static string GetDeviceID
    {
        get
        {
            return null;
        }
    }


    public static string SendVersion
    {
        get
        {
            // The format is the version constant, a dot, then the CurrentPlatform enum value as a
            // byte.
            return String.Format("{0}.{1}", VersionConstants.Version, (byte)CurrentPlatform);
        }
    }
}
