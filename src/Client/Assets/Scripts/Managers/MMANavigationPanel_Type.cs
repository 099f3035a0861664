// Navigation panel types; a value's name is also the name of the panel's prefab under GUI/NavigationPanel/.
public enum MMANavigationPanel_Type
{
    TitleWithCross,
    SubtitleChange
}
