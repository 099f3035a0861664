namespace Common.Constants
{
	/// <summary>
	/// Constans of the configuration
	/// </summary>
	public static class ConnectionConstants
	{
		/// <summary>The maximum time of a server operation in milliseconds</summary>
		public const int ServerMaxOperationTimeMilliseconds = 10000;

		public const int DisconnectTimeoutMilliseconds = 15000;
    }
}
