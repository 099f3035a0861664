/*
 * Turns one JSON news record into display fields and starts loading its image. The constructor
 * copies the user names and creation time, and sets the title to a localized header instead of the
 * record's text. It derives fullText and the important flag from the raw text. If the record has
 * media, it fetches the first item's image in the background, and profileTexture stays null until
 * that request succeeds. MarkSeen reports the item to NewsManager by its createdAt value.
 */
using UnityEngine;
using System;
using LitJson;
using UniRx;

[Serializable]
public class CommunityNewsItem {

    string splitter = "https";
    string importantTag = "#important";

    public string userName { get; set; }
    public string screenName { get; set; }
    public string text { get; set; }
    public string fullText {get; set;}
    public string profileImageUrl { get; set; }
    public string profileImageUrlHttps {get; set;}
    public string createdAt { get; set; }
    public Texture2D profileTexture {get; private set;}
    public bool important { get; private set; }

    public CommunityNewsItem()
    {
    }

    public CommunityNewsItem(JsonData data)
    {
        userName = data["userName"].ToString();
        screenName = data["screenName"].ToString();
        // The title is always the same localized header, so the record's own text only reaches
        // fullText.
        text = I2.Loc.ScriptLocalization.Screens_Popup.communityNewsHeader;
        important = data["text"].ToString().Contains(importantTag);
        // The text is cut at the first "https" and then at the first "#important". For example,
        // "Sale now #important" followed by a link becomes "Sale now #important " and then "Sale
        // now ".
        fullText = data["text"].ToString().Split(new string[] { splitter }, System.StringSplitOptions.None)[0].Split(new string[] { importantTag }, System.StringSplitOptions.None)[0];
        // With an empty mediaItems array, profileImageUrl stays null and no image request is made.
        if (data["mediaItems"].Count > 0) {
            JsonData mediaData = data["mediaItems"][0];
            if (mediaData != null) {
                profileImageUrl = mediaData["mediaURLHttps"].ToString();
            }
            Debug.Log(profileImageUrl);
        }
        
        profileImageUrlHttps = data["profileImageUrlHttps"].ToString();
        createdAt = data["createdAt"].ToString();

        if (!string.IsNullOrEmpty(profileImageUrl)) {
            // The request gives up after 10 seconds. Timeouts, WWW errors and any other exception
            // are only logged, so a failure just leaves profileTexture null.
            ObservableWWW.GetWWW(this.profileImageUrl)
            .Timeout(System.TimeSpan.FromSeconds(10))
            .CatchIgnore((System.TimeoutException exception) =>
                {
                    Obravel.Logger.Log.e("[CommunityNewsItem] get texture timeout");
                })
            .CatchIgnore((UniRx.WWWErrorException ex) => {
                    Obravel.Logger.Log.e("[CommunityNewsItem] get texture exception");
            })
            .CatchIgnore((System.Exception exception) => {
                    Obravel.Logger.Log.e("[CommunityNewsItem] Exception - " + (exception == null ? string.Empty : exception.Message));
            })
            .Subscribe(
                www => {
                    profileTexture = www.texture;
                }
            );
        }
    }

    public void MarkSeen() {
        Singleton<NewsManager>.Instance.MarkAsSeen(createdAt);
    }
}
