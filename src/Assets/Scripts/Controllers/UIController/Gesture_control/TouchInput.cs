/*
 * Turns raw touches, and left-mouse input treated as a touch, into one gesture at a time. A press
 * stores the starting point. The first move farther than minimumDraggingDistance classifies the
 * drag as a horizontal swipe or a scroll. Only swipes raise OnTouchBegin, OnTouchMove and
 * OnTouchEnd. The gesture field and starting point are shared by all fingers and the mouse, and a
 * release resets the gesture to None.
 */
using UnityEngine;

public class TouchInput : MonoBehaviour {

	public delegate void OnTouchDelegate(Vector2 touchPosition);

	public event OnTouchDelegate OnTouchBegin;
	public event OnTouchDelegate OnTouchEnd;
	public event OnTouchDelegate OnTouchMove;
	private GestureType gesture;
	
	[SerializeField]
	protected float requiredSwipeLength = 200.0f;
	[SerializeField]
	private float minimumDraggingDistance = 20.0f;

	private Vector2 startingPoint = Vector2.zero;

	
	void Start () {
	}
	
	void Update () {
		this.GetTouches();
	}
	
	private void GetTouches()
	{
        // Returning here skips both touch and mouse handling for the frame, so a release in that
        // frame is not seen and the current gesture state is kept.
        if (UICamera.selectedObject != null && UICamera.selectedObject.CompareTag("SliderH"))
        {
            return;
        }

        for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);

			HandleTouch(touch);
		}

        //emulate touches with a mouse on PC
        if (Input.GetMouseButtonDown(0))
        {
            StartTouch(Input.mousePosition);
        }
        else if (Input.GetMouseButton(0))
        {
            MoveTouch(Input.mousePosition);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            EndTouch(Input.mousePosition);
        }
	}
	
	private void HandleTouch(Touch touch)
	{
		if (touch.phase == TouchPhase.Began)
		{
			this.StartTouch(touch.position);
		}
		else if (touch.phase == TouchPhase.Moved)
		{
			this.MoveTouch(touch.position);
		}
		else if (touch.phase == TouchPhase.Ended)
		{
			this.EndTouch(touch.position);
		}
	}

	private void StartTouch(Vector2 position)
	{
		this.startingPoint = position;
	}

	private void MoveTouch(Vector2 position)
	{
		// With the default of 20, a move from (0,0) to (15,10), about 18 away, does nothing, while
		// a move to (30,10), about 31.6 away, triggers classification.
		if (this.gesture == GestureType.None &&
			(Vector2.Distance(startingPoint, position) > minimumDraggingDistance))
		{
			this.RecognizeGesture(position);
		}
        else if ((this.gesture == GestureType.Swipe) && (this.OnTouchMove != null))
		{
			this.OnTouchMove(position);
		}
	}

	private void EndTouch(Vector2 position)
	{
        if ((this.gesture == GestureType.Swipe) && (this.OnTouchEnd != null))
        {
            this.OnTouchEnd(position);
        }

        this.gesture = GestureType.None;
	}

	private void RecognizeGesture(Vector2 position)
	{
		// Dragging from (100,0) to (60,10) gives (40,-10), normalized to about (0.97,-0.24), so x
		// dominates and the drag is a swipe; the move that triggered recognition is reported
		// through OnTouchBegin, not OnTouchMove.
		Vector2 delta = (startingPoint - position).normalized;
		if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
		{
			this.gesture = GestureType.Swipe;
			if (this.OnTouchBegin != null)
			{
				this.OnTouchBegin(position);
			}
		}
		else
		{
			this.gesture = GestureType.Scroll;
		}
	}
}
