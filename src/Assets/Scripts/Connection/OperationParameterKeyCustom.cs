/// <summary>
/// Custom operation parameter keys; AuthMethod is sent as key byte 216.
/// </summary>
public enum OperationParameterKeyCustom : byte
{
    AuthMethod = 216
}
