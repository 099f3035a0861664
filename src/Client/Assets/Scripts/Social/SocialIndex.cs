/*
 * Menu screen for the social section. Each open adds three tiles to its grid (community news,
 * friends and chat) before the base Open runs. Each tile calls a handler here, named by string,
 * that opens the matching screen through the screens manager.
 */
using Common.Helpers;
using I2.Loc;
using UnityEngine;

public class SocialIndex : GridScreen
{
    public override void Open(bool shouldAnimate)
    {
        FillMatchTypes();

        base.Open(shouldAnimate);
    }

    private void FillMatchTypes()
    {
        var communityNews = CreateNewGridItem().GetComponent<GIBigSelect>();
        // Handlers are looked up by the name strings given to EventDelegate, so they must keep
        // those names.
        communityNews.Init(ScriptLocalization.Screens_Titles.communityNews, new EventDelegate(this,
            "OnCommunityNews"), MMAScreen_Type.Social_CommunityNews
            , "MidSelect_CommunityNews", false
            , NotificationTypes.NEWS, 1f, _screenAtlas);

        var friendsScreen = CreateNewGridItem().GetComponent<GIBigSelect>();
        friendsScreen.Init(ScriptLocalization.Screens_Titles.friends, new EventDelegate(this,
            "OnFriends"), MMAScreen_Type.Social_Friends
            , "MidSelect_Friends", false
            , NotificationTypes.FRIENDS, 1f, _screenAtlas);

        var chatScreen = CreateNewGridItem().GetComponent<GIBigSelect>();
        chatScreen.Init(ScriptLocalization.Screens_Titles.chat, new EventDelegate(this,
            "OnChat"), MMAScreen_Type.Social_Chat
            , "MidSelect_Chat", false
            , NotificationTypes.CHAT, 1f, _screenAtlas);

        // When sequenced, the three tiles are played in display order by the PlaySequence
        // coroutine.
        if (sequenced)
        {
            var list = new System.Collections.Generic.List<GridItem>();
            list.Add(communityNews);
            list.Add(friendsScreen);
            list.Add(chatScreen);
            StartCoroutine(PlaySequence(list));
        }
    }

    private void OnCommunityNews()
    {
        Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Social_CommunityNews, true);
    }

    private void OnFriends()
    {
        // The current title panel switches to no-title mode before the friends screen opens.
        Singleton<ScreensManager>.Instance.GetCurrentTitleWithCross().SetNoTitleMode();

        Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Social_Friends, true);
    }

    private void OnChat()
    {
        Singleton<ScreensManager>.Instance.OpenNewBundleScreen(MMAScreen_Type.Social_Chat, true);
    }

    public override void RefreshScreen()
    {
        base.RefreshScreen();

        // Sets the shared cross panel title to the social heading on every refresh.
        NavigationPanelHelper.ChangeCrossPanelTitle(ScriptLocalization.Screens_Titles.social);
    }

}
