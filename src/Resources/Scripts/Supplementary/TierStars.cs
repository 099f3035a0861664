/*
 * Shows a tier as up to five outlined stars in half-star steps. Init applies scale and optional
 * centring through the grid, then calls Set. Set hides every star, then turns on whole stars and
 * at most one half star for the tier's share of its maximum.
 */
using UnityEngine;

using Obravel.Storage;
using Common.Models.StorageModels.GridStorageItems;

public class TierStars : MonoBehaviour
{
    [SerializeField]
    private UISprite[] Stars;
    private int halfStarIndex;
    private int maxTier = 5;

    public void Init(int amountTier, bool isItem, float scale = 1, bool _centered = false)
    {
        transform.localScale = new Vector3(scale, scale, 0);
        if (_centered)
        {
            GetComponent<UIGrid>().pivot = UIWidget.Pivot.Center;
            GetComponent<UIGrid>().enabled = true;
        }
        Set(amountTier, isItem);
    }

    public void Set(int amountTier, bool isItem)
    {
        //reset sprites
        foreach (var star in Stars)
        {
            star.spriteName = "StarFull_Icon_Outline";
            star.gameObject.SetActive(false);
        }

        maxTier = isItem ? 5 : 13;
        // Rounded count of half stars out of ten, with items out of 5 tiers and others out of 13;
        // e.g. tier 4 of 13 gives 3.08 + 0.5 → 3, so star 0 is full and star 1 shows the half
        // sprite.
        halfStarIndex = (int)(10 * amountTier / (float)maxTier + 0.5f);
        for (int i = 0; i < halfStarIndex; i += 2)
        {
            Stars[i / 2].gameObject.SetActive(true);
        }

        if (halfStarIndex % 2 != 0)
        {
            int f = (int)(halfStarIndex / 2f);
            Stars[f].gameObject.SetActive(true);
            Stars[f].spriteName = "StarHalf_Icon_Outline";
        }
    }
}
