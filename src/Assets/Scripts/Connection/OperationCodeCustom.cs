/// <summary>
/// Custom server operation code; CheckAccount is sent as byte 199.
/// </summary>
public enum OperationCodeCustom : byte
{
    CheckAccount = 199
}
