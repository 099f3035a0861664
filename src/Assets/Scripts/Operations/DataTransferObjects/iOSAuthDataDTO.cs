/*
 * Holds an iOS authentication payload and converts it to and from JSON with JsonFx rather than
 * through DataMember codes. The string constructor parses JSON into a temporary instance and
 * copies each of the five values across, and ToString writes them back as JSON. As a result, new
 * iOSAuthDataDTO(dto.ToString()) rebuilds the same values.
 */
using System;
using Pathfinding.Serialization.JsonFx;

namespace Common.Operations.DataTransferObjects {

	[Serializable]
	public class iOSAuthDataDTO {
        public iOSAuthDataDTO()
        {
        }

		public iOSAuthDataDTO(string s)
		{
			Deserialize(s);
		}

		public iOSAuthDataDTO(string publicKeyUrl, string signature, string salt, string bundleId, long timestamp) {
			PublicKeyURL = publicKeyUrl;
			Signature = signature;
			Salt = salt;
			BundleId = bundleId;
			Timestamp = timestamp;
		}

		public string PublicKeyURL { get; set; }
		public string Signature { get; set; }
		public string Salt { get; set; }
		public string BundleId { get; set; }
		public long Timestamp 
        { 
            get; set; 
        }

        private string Serialize()
        {
            return JsonWriter.Serialize(this);
        }

		private void Deserialize(string s)
		{
			iOSAuthDataDTO dto = JsonReader.Deserialize<iOSAuthDataDTO>(s);
			PublicKeyURL = dto.PublicKeyURL;
			Signature = dto.Signature;
			Salt = dto.Salt;
			BundleId = dto.BundleId;
			Timestamp = dto.Timestamp;
		}

		/// <summary>
		/// Serialize is private, so ToString is the only public way to get the JSON text.
		/// </summary>
		public override string ToString()
		{
			return Serialize();
		}
	}
}
