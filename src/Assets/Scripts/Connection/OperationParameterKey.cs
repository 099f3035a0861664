/// <summary>
/// Parameter keys of server operations, as bytes; ErrorParam1 is 1.
/// </summary>
public enum OperationParameterKey : byte
{
    ErrorParam1 = 1
}
