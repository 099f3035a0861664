/*
 * Sets a name label, fades it in on Init and follows a target transform's position every frame;
 * after 3 seconds it fades out and destroys itself one second later.
 */
using System;
using UnityEngine;

public class GymMemberWidget : MonoBehaviour
{
	[SerializeField]
	private UILabel itemName;

	private bool inited;

	private Transform parent;

	public void Init(string _name, Transform _parent)
	{
		this.itemName.text = _name;
		this.parent = _parent;
		if (base.GetComponent<ScaleToCamera>() != null)
		{
			base.GetComponent<ScaleToCamera>().theCamera = Singleton<GymDesignManager>.Instance.CameraManager.worldUIcam;
		}
		this.inited = true;
		base.GetComponent<TweenAlpha>().PlayForward();
		base.Invoke("Disappear", 3f);
	}

	private void Update()
	{
		// A destroyed target compares equal to null, so the widget then stays where it last was.
		if (this.inited && this.parent != null)
		{
			base.transform.position = this.parent.position;
		}
	}

	public void Disappear()
	{
		base.GetComponent<TweenAlpha>().PlayReverse();
		base.Invoke("DestroyWidget", 1f);
	}

	private void DestroyWidget()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
