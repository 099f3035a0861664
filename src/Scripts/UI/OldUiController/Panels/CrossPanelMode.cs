// How the TitleWithCross panel shows: a title with a close cross, the cross alone, or a timer before an action.
public enum CrossPanelMode
{
    close,
    closeNoTitle,
    timerAction
}
