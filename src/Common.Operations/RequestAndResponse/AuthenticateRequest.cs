/*
 * Carries the client's authentication data: application id and version, secret, user id, an auth
 * parameter string and the client time, plus four fields the constructor does not take. Only
 * ApplicationVersion is marked required; every other field is optional.
 */
using System;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
    public class AuthenticateRequest : BaseRequest
    {
        public AuthenticateRequest() : base()
        {
        }

        /// <summary>
        /// Leaves ClientAuthenticationData, ClientAuthenticationType, StorageVersion and
        /// VersionHash at their defaults of null or 0, because they are set only through their
        /// public setters.
        /// </summary>
        public AuthenticateRequest(string applicationId, string applicationVersion, string secret, string userId, string authParams, int clientTime) : base()
        {
            ApplicationId = applicationId;
            ApplicationVersion = applicationVersion;
            Secret = secret;
            UserId = userId;
            ClientAuthenticationParams = authParams;
            ClientTime = clientTime;
        }

        [DataMember(Code = (byte)224, IsOptional = true)]
        public string ApplicationId { get; set; }

        [DataMember(Code = (byte)220, IsOptional = false)]
        public string ApplicationVersion { get; set; }

        [DataMember(Code = (byte)214, IsOptional = true)]
        public object ClientAuthenticationData { get; set; }

        [DataMember(Code = (byte)216, IsOptional = true)]
        public string ClientAuthenticationParams { get; set; }

        [DataMember(Code = (byte)217, IsOptional = true)]
        public byte ClientAuthenticationType { get; set; }

        /// <summary>
        /// Uses Code 10, the same code that AuthenticateResponse gives its ClientTime.
        /// </summary>
        [DataMember(Code = (byte)10, IsOptional = true)]
        public int ClientTime
        {
            get;
            set;
        }

        /// <summary>
        /// Code 221 is also the code of the Secret property in AuthenticateResponse.
        /// </summary>
        [DataMember(Code = (byte)221, IsOptional = true)]
        public string Secret { get; set; }

        [DataMember(Code = (byte)198, IsOptional = true)]
        public int StorageVersion { get; set; }

        [DataMember(Code = (byte)225, IsOptional = true)]
        public string UserId { get; set; }

        [DataMember(Code = (byte)197, IsOptional = true)]
        public string VersionHash { get; set; }
    }
}
