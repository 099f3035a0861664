/*
 * A large main-menu button that shows an icon and label, a notification count badge, and optional
 * single-player or multiplayer markers. A press only sets a click flag. When the release animation
 * reports ButtonReleased, the stored delegate runs 0.2 seconds later and the flag is cleared. The
 * button also registers a navigation target and can be shown, hidden and highlighted for a
 * tutorial.
 */
using UnityEngine;

public class GIBigSelect : GridItem, AnimationListener
{
    [SerializeField]
    private UILabel BottomLabel;

    [SerializeField]
    private UIEventTrigger pressButton;

    [SerializeField]
    private UISprite icon;

    private NotificationTypes flagType;

    [SerializeField]
    private GameObject notSquarePrefab;

    [SerializeField]
    private GameObject squareAnchor;

    [SerializeField]
    private GameObject comingSoonLabel;

    [SerializeField]
    private GameObject singlePlayer;

    [SerializeField]
    private GameObject multiPlayer;

    private bool click = false;

    private EventDelegate myDelegate;
    private NewContentSquare ncs;

    private TutorialHighlight theHighlight;

    /// <summary>
    /// The icon is first sized pixel-perfect for its sprite and then scaled, truncating to int: a
    /// 100 by 80 sprite with textureScale 1.5 becomes 150 by 120. fightMode 1 shows the
    /// single-player marker, 2 shows the multiplayer marker, and any other value hides both.
    /// </summary>
    public void Init(string bottomLabelText, EventDelegate ButtonClickDelegate, MMAScreen_Type navigateScreen,
        string _spriteName = "missingPrefabIcon", bool _loadFromResources = false, NotificationTypes _flagType = NotificationTypes.NONE,
        float textureScale = 1f, UIAtlas atlas = null, bool shouldColorTint = false, bool warning = false, byte fightMode = 0)
    {
        icon.enabled = true;

        icon.spriteName = _spriteName;

        if (atlas != null)
        {
            icon.atlas = atlas;
        }

        icon.MakePixelPerfect();
        icon.width = (int)(icon.width * textureScale);
        icon.height = (int)(icon.height * textureScale);

        if (!shouldColorTint)
        {
            icon.color = Color.white;
        }

        BottomLabel.text = bottomLabelText;
        gameObject.name = "BigSelect_" + bottomLabelText;
        myDelegate = ButtonClickDelegate;
        flagType = _flagType;

        if (singlePlayer != null)
        {
            singlePlayer.SetActive(fightMode == 1);
        }

        if (multiPlayer != null)
        {
            multiPlayer.SetActive(fightMode == 2);
        }

        gameObject.AddComponent<NavigationScreenElement>().SetScreenNavigateTo(navigateScreen);
    }

    /// <summary>
    /// Runs only for buttons with a notification type. It creates the count badge the first time a
    /// count is needed and updates its number, or destroys the badge when the count drops to zero.
    /// </summary>
    public void RefreshNotifications()
    {
        if (flagType != NotificationTypes.NONE)
        {
            int nums = Singleton<NotificationManager>.Instance.GetAmountFromType(flagType);
            if (nums > 0)
            {
                if (ncs == null)
                {
                    ncs = NGUITools.AddChild(squareAnchor, notSquarePrefab).GetComponent<NewContentSquare>();
                }
                ncs.DisplayNumber(nums);
            }
            else if (ncs != null)
            {
                Destroy(ncs.gameObject);
            }
        }
    }

    public void Click()
    {
        click = true;
    }

    public void Go()
    {
        myDelegate.Execute();
        click = false;
    }



    public override void Reappear()
    {
        gameObject.SetActive(true);
        if (GetComponent<AnimatedButton>() != null)
        {
            GetComponent<AnimatedButton>().RePop();
        }
    }

    /// <summary>
    /// Also sets the widget alpha to 0 when a UIWidget is present.
    /// </summary>
    public override void Disappear()
    {
        gameObject.SetActive(false);

        if (GetComponent<UIWidget>() != null)
        {
            GetComponent<UIWidget>().alpha = 0;
        }
    }

    #region Tutorial
    public void ActivateTutorial()
    {
        // Creates the highlight only once, on the child named Background.
        if (theHighlight == null)
            theHighlight = ScreenElementsHelper.GetWidgetHighlight(transform.Find("Background").GetComponent<UIWidget>(), 0, 0);
    }

    public void AnimationFinished(string _name)
    {
        if (_name.Equals("ButtonReleased"))
        {
            if (click)
            {
                Invoke("Go", .2f);
            }
        }
    }

    #endregion 
}
