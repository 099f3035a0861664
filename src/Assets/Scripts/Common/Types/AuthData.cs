/*
 * Stores one login's credentials: the login kind, device id, login id, access token and uuid. It
 * also converts them to and from a single pipe-separated string in that field order. The string
 * written by ToString is the form the string constructor reads back.
 */
using System;

namespace Common.Types
{
    public class AuthData
    {
        private const string Separator = "|";

        public const string Empty = "empty";

        /// <summary>
        /// A null deviceId or accessToken is replaced by the Empty marker. A null loginId or uuid
        /// is kept as null.
        /// </summary>
        public AuthData(LoginInfoKind loginInfoKind, string deviceId, string loginId, string accessToken, string uuid = "empty")
        {
            Kind = loginInfoKind;
            DeviceId = deviceId ?? Empty;
            LoginId = loginId;
            AccessToken = accessToken ?? Empty;
            Uuid = uuid;
        }

        public AuthData(string s)
        {
            // If there are fewer than four fields, every property stays at its default. Byte.Parse
            // throws if the first field is not a number from 0 to 255.
            var array = s.Split(Separator.ToCharArray());
            if (array.Length >= 4)
            {
                Kind = (LoginInfoKind)Byte.Parse(array[0]);
                DeviceId = array[1];
                LoginId = array[2];
                AccessToken = array[3];
                // Uuid is read only when there are exactly five fields, so six or more fields
                // leave it null.
                if (array.Length == 5)
                {
                    Uuid = array[4];
                }
            }
        }

        public LoginInfoKind Kind { get; private set; }

        public string DeviceId { get; private set; }

        public string LoginId { get; private set; }

        public string AccessToken { get; private set; }

        public string Uuid { get; private set; }

        public void ResetDeviceId()
        {
            DeviceId = Empty;
        }

        public override string ToString()
        {
            return String.Format("{0}{4}{1}{4}{2}{4}{3}{4}{5}", (Byte)Kind, DeviceId, LoginId, AccessToken, Separator, Uuid);
        }
    }
}
