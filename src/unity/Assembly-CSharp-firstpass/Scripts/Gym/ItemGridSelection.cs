/*
 * Creates a child object under a gym item and scales it to the item's cell size. Show and Hide
 * only toggle that object.
 */
using UnityEngine;

// The cells outline shown under a selected gym item.
public class ItemGridSelection : MonoBehaviour
{
    public static ItemGridSelection CreateOnItem(GymItem item)
    {
        GameObject go = new GameObject("ItemGridSelection");
        // Passing false keeps the local transform, so the selection sits at the item's origin.
        go.transform.SetParent(item.transform, false);
        ItemGridSelection selection = go.AddComponent<ItemGridSelection>();
        selection.UpdateSizes(item);
        return selection;
    }

    public void UpdateSizes(GymItem item)
    {
        // Width scales x and height scales z, with y left at 1. This must be called again whenever
        // the item's size changes.
        transform.localScale = new Vector3(item.Width, 1f, item.Height);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
