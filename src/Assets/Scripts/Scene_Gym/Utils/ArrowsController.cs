/*
 * Places four arrow objects just outside a rectangular footprint and shows or hides them all by
 * toggling this object. Left and right sit on the z axis and top and bottom on the x axis, each
 * half a unit beyond the edge.
 */
using UnityEngine;
using Common.Models.StorageModels.GridStorageItems;
using Common.Models;

public class ArrowsController : MonoBehaviour {

    [SerializeField]
    GameObject leftArrow;
    [SerializeField]
    GameObject rightArrow;
    [SerializeField]
    GameObject topArrow;
    [SerializeField]
    GameObject bottomArrow;
    Vector2 arrowOffset = new Vector2(0.5f, 0.5f);

    /// <summary>
    /// Example: width 4, height 2 and a zero offset put left at z 1.5, right at z -1.5, top at x
    /// 2.5 and bottom at x -2.5; modelOffset shifts all four.
    /// </summary>
    public void UpdateSizes(int width, int height, Vector2 modelOffset)
    {
        float xS = width / 2.0f;
        float yS = height / 2.0f;
        leftArrow.transform.localPosition = new Vector3( - modelOffset.x, 0, (yS + arrowOffset.y) - modelOffset.y);
        rightArrow.transform.localPosition = new Vector3(-modelOffset.x, 0, -(yS + arrowOffset.y) - modelOffset.y);
        topArrow.transform.localPosition = new Vector3(xS + arrowOffset.x - modelOffset.x, 0, -modelOffset.y);
        bottomArrow.transform.localPosition = new Vector3(-(xS + arrowOffset.x) - modelOffset.x, 0, -modelOffset.y);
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
