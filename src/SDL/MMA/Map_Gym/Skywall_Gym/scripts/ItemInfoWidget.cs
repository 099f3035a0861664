/*
 * Fills the name and tier labels and, when a ScaleToCamera is attached, points it at the gym
 * design manager's world UI camera.
 */
using UnityEngine;

public class ItemInfoWidget : MonoBehaviour
{
	[SerializeField]
	private UILabel itemName;

	[SerializeField]
	private UILabel tier;

	public void Init(string _name, string _tier)
	{
		this.itemName.text = _name;
		this.tier.text = _tier;
		if (base.GetComponent<ScaleToCamera>() != null)
		{
			base.GetComponent<ScaleToCamera>().theCamera = Singleton<GymDesignManager>.Instance.CameraManager.worldUIcam;
		}
	}
}
