/*
 * Info panel that hides itself in Awake and is shown or hidden by toggling its whole GameObject.
 */
using UnityEngine;

public class ItemInfo : MonoBehaviour
{
    public UILabel nameLabel;

	private void Awake ()
    {
        HideItemStats();
    }

    public void ShowItemStats(InventoryItem item)
    {
        gameObject.SetActive(true);
    }

    public void HideItemStats()
    {
        gameObject.SetActive(false);
    }
}
