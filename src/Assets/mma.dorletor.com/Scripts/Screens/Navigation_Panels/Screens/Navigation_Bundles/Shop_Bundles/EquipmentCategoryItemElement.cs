/*
 * Fills a shop grid cell for one equipment category: the name and front icon are looked up by
 * categoryId, while clicks report the separate CategoryData byte. A click first removes any
 * highlight, then runs the pending tutorial callback once, then calls onClick.
 * DisableActionForItem makes clicks do nothing until UpdateItemForTutorial enables them again.
 */
using System;
using Common.Models.StorageModels.GridStorageItems;
using UnityEngine;
using Obravel.Storage;

// A category of equipment in the shop; clicking it returns its category data.
public class EquipmentCategoryItemElement : GridItem
{
    [SerializeField]
    private UILabel nameLabel;

    [SerializeField]
    private UITexture icon;

    private Action<byte> onClick;
    private Action tutorialClick;
    private bool actionDisabled;
    private TutorialHighlight tutorialHighlight;

    public byte CategoryData { get; private set; }

    public void Init(byte categoryId, byte categoryData, UIAtlas atlas, Action<byte> onClick)
    {
        CategoryData = categoryData;
        this.onClick = onClick;
        nameLabel.text = Storage.GetGrid<ItemCategorieGSI>().Get(categoryId).Name;

        Texture2D iconTexture = Singleton<IconManager>.Instance.GetIcon(IconType.CategoryFront, categoryId);
        // A null icon leaves the prefab's texture in place.
        if (iconTexture != null)
        {
            icon.mainTexture = iconTexture;
        }
    }

    // Highlights the element; a click calls onTutorialClick before opening the category
    public void UpdateItemForTutorial(Action onTutorialClick)
    {
        tutorialClick = onTutorialClick;
        actionDisabled = false;
        // An existing highlight is reused, so repeated calls don't stack highlights.
        if (tutorialHighlight == null)
        {
            tutorialHighlight = ScreenElementsHelper.GetWidgetHighlight(GetComponent<UIWidget>());
        }
    }

    public void DisableActionForItem()
    {
        actionDisabled = true;
    }

    void OnClick()
    {
        if (actionDisabled)
        {
            return;
        }

        if (tutorialHighlight != null)
        {
            Destroy(tutorialHighlight.gameObject);
            tutorialHighlight = null;
        }

        if (tutorialClick != null)
        {
            // The callback is cleared before it runs, so the tutorial step fires on the first
            // click only.
            Action action = tutorialClick;
            tutorialClick = null;
            action();
        }

        if (onClick != null)
        {
            onClick(CategoryData);
        }
    }
}
