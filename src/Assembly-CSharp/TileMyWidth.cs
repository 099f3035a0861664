/*
 * Scrolls a widget sideways in a loop: x runs from +width to -width and then jumps back.
 */
using UnityEngine;

public class TileMyWidth : MonoBehaviour {
    [SerializeField] private UIWidget widget;
    [SerializeField] private float speed;

    private int distance;
    float progress;
    float startY;

    void Start() {
        distance = widget.width;
        startY = widget.transform.localPosition.y;
        // Starting progress at 0.5 puts the first frame at x = 0. Speed is measured in cycles per
        // second.
        progress = 0.5f;
    }

    void Update() {
        progress += Time.deltaTime * speed;
        widget.transform.localPosition = new Vector3(Mathf.Lerp(distance, -distance, progress), startY, 0);
        if(progress >= 1) {
            progress = 0;
        }
    }
}
