/*
 * Spins its transform by xyz degrees every physics step, while xyz eases back each frame toward
 * the resting spin xyzStart. A press followed by a release measures a screen drag and projects its
 * direction onto a given transform's right vector. The result is added as extra spin on the one
 * axis Init chose, and the resting direction reverses when the push opposes it.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
	[SerializeField]
	private Vector3 xyzStart;

	private Vector3 xyz;

	private Axis axis;

	private Vector3 startPos;

	private Vector3 endPos;

	private bool inverted;

	public void Init(Vector3 xyzStart, bool _inverted = false)
	{
		this.inverted = _inverted;
		this.xyzStart = xyzStart;
		this.xyz = this.xyzStart;
		// The axis is the last positive component tested, so with (1, 2, 0) the Y test overrides
		// X.
		if (xyzStart.x > 0f)
		{
			this.axis = Axis.X;
		}
		if (xyzStart.y > 0f)
		{
			this.axis = Axis.Y;
		}
		if (xyzStart.z > 0f)
		{
			this.axis = Axis.Z;
		}
	}

	private void FixedUpdate()
	{
		base.transform.Rotate(this.xyz);
	}

	private void Update()
	{
		if (this.xyz != this.xyzStart)
		{
			// Lerp with t = deltaTime closes about that fraction of the gap each frame, so extra
			// spin decays smoothly; Vector3's approximate equality then ends the easing.
			this.xyz = Vector3.Lerp(this.xyz, this.xyzStart, Time.deltaTime);
		}
	}

	private void AddRotationalForce(float force)
	{
		// Example on Y: xyzStart (0, 2, 0) and force -3 give xyz.y of -1 and flip xyzStart to (0,
		// -2, 0), so the spin settles in the pushed direction.
		switch (this.axis)
		{
		case Axis.X:
			this.xyz.x = this.xyz.x + force;
			if ((force < 0f && this.xyzStart.x > 0f) || (force > 0f && this.xyzStart.x < 0f))
			{
				this.xyzStart = -this.xyzStart;
			}
			break;
		case Axis.Y:
			this.xyz.y = this.xyz.y + force;
			if ((force < 0f && this.xyzStart.y > 0f) || (force > 0f && this.xyzStart.y < 0f))
			{
				this.xyzStart = -this.xyzStart;
			}
			break;
		case Axis.Z:
			this.xyz.z = this.xyz.z + force;
			if ((force < 0f && this.xyzStart.z > 0f) || (force > 0f && this.xyzStart.z < 0f))
			{
				this.xyzStart = -this.xyzStart;
			}
			break;
		}
	}

	public void OnPressed()
	{
		this.startPos = this.GetTouchPosition();
	}

	public void OnReleased(Transform compareTrs)
	{
		this.endPos = this.GetTouchPosition();
		if (this.startPos == Vector3.zero || this.endPos == Vector3.zero)
		{
			return;
		}
		Vector3 temp = (this.endPos - this.startPos).normalized;
		Vector2 moveDir = new Vector2(temp.x, temp.y);
		Vector2 dragVector = new Vector2(this.endPos.x - this.startPos.x, this.endPos.y - this.startPos.y);
		float dot = Vector3.Dot(moveDir, compareTrs.right);
		if (this.inverted)
		{
			dot = -dot;
		}
		// Drag length in pixels is divided by 50 and clamped to 0.1..8, so a 200-pixel drag
		// straight along compareTrs.right gives a dot of about 1 and a force of 4.
		float magnitude = Mathf.Clamp(dragVector.magnitude / 50f, 0.1f, 8f);
		this.AddRotationalForce(dot * magnitude);
	}

	private Vector3 GetTouchPosition()
	{
		if (Input.touchCount == 1)
		{
			return Input.touches[0].position;
		}
		return Input.mousePosition;
	}
}
