/*
 * Shows one community news entry in a looping list. It displays the title, the trimmed text, the
 * creation date, and the downloaded image or a default texture.
 */
using UnityEngine;
using System;

public class CommunityNewsElement : LoopBaseItem {

    [SerializeField]
    UILabel title;
    [SerializeField]
    UILabel description;
    [SerializeField]
    UILabel date;
    [SerializeField]
    UITexture iconTexture;
    [SerializeField]
    Texture2D defaultTexture;

    public override void UpdateData(object updateData) {
        CommunityNewsItem news = (CommunityNewsItem)updateData;
        // DateTime.Parse uses the current culture and throws if createdAt cannot be parsed.
        DateTime dt = DateTime.Parse(news.createdAt);
        // The image is read once per update, so an image that arrives later shows only after the
        // next UpdateData.
        UpdateContent(news.text, news.fullText, news.profileTexture, dt.ToShortDateString());
    }

    void UpdateContent(string _title, string _desc, Texture2D _iconTexture, string _date) {
        title.text = _title;
        description.text = _desc;
        date.text = _date;
        if (_iconTexture != null) {
            iconTexture.mainTexture = _iconTexture;
        }
        else {
            iconTexture.mainTexture = defaultTexture;
        }
        // The texture first gets its native size. With fixedAspect set, capping the height at 273
        // also shrinks the width in proportion.
        iconTexture.MakePixelPerfect();
        iconTexture.fixedAspect = true;
        iconTexture.height = Mathf.Min(iconTexture.height, 273);
    }
}
