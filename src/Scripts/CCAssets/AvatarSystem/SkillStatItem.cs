/*
 * Shows one skill row: the skill's short name looked up by ID, a numeric value, and a dual
 * progress bar spawned under an anchor. Init records the ID, creates the bar and then calls
 * SetValues, which can be called again later to refresh the value and the comparison.
 */
using UnityEngine;
using Common.Enums;
using Common.Helpers;
using Common.Models.StorageModels.GridStorageItems;
using Obravel.Storage;

public class TrainerStatItem : MonoBehaviour {

	[SerializeField]
	private UILabel trainerName;

	[SerializeField]
	private UILabel value;

	[SerializeField]
	private DualProgressBar barPrefab;

	[SerializeField]
	private GameObject barAnchor;

	private DualProgressBar bar;

	public byte SkillID { get; private set; }

	public UILabel Value { get { return value;}}

	public void Init(byte nameID, int _value, int _compareValue){
		SkillID = nameID;
		trainerName.text = Storage.GetGrid<SkillGSI>().Get(nameID).ShortName + ":";
		// The bar is only created here, so SetValues relies on Init having run first.
		bar = NGUITools.AddChild(barAnchor, barPrefab.gameObject).GetComponent<DualProgressBar>();
		Util.ResetTransform(bar.transform);
		SetValues(_value, _compareValue);
	}

	public void SetValues(int _value, int _compareValue){
		value.text = string.Empty + _value;
		bar.value = _value / ConfigHelper.Get(ConfigTypes.maximum_individual_skills);
		// A compare value of -1 or below means there is nothing to compare, so the extra part of
		// the bar is cleared to 0.
		if(_compareValue > -1){
			bar.extraValue = _compareValue / ConfigHelper.Get(ConfigTypes.maximum_individual_skills);
		} else {
			bar.extraValue = 0;
		}
	}

}
