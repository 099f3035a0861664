/// <summary>
/// Byte event codes; its one value, 1, marks a received chat.
/// </summary>
public enum CustomEventCode : byte
{
    CHAT_RECEIVED = 1
}
