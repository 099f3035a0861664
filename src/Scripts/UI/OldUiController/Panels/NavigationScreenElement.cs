using UnityEngine;
public class NavigationScreenElement : MonoBehaviour
{

    static GUIStyle style;

    public static GUIStyle Style
    {
        get
        {
            if (style == null)
            {
                style = new GUIStyle();
                Color green = Color.green;
                style.normal.textColor = green;
            }
            return style;
        }
    }

    [SerializeField]
    MMAScreen_Type screenNavigateTo;
    public MMAScreen_Type ScreenNavigateTo
    {
        get
        {
            return screenNavigateTo;
        }
    }
    [SerializeField]
    Vector2 highlightOffset = Vector2.zero;
    public Vector2 HighlightOffset
    {
        get
        {
            return highlightOffset;
        }
    }

    /// <summary>
    /// Задает экран, куда эта кнопка перенесет игрока, в отличие от поля screenNavigateTo, сюда скрипт пишет значение программно
    /// </summary>
    public void SetScreenNavigateTo (MMAScreen_Type screen)
    {
        screenNavigateTo = screen;
    }

}
