/// <summary>
/// Actions shown by the success popup.
/// </summary>
public enum SuccessPopupActions
{
    BUY = 0,
    RECRUIT = 1,
    SELL = 2
}
