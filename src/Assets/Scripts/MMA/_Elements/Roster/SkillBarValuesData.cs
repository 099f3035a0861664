/*
 * Groups one skill row's progress bar, name label and value label, which are set in the inspector
 * and exposed read-only.
 */
using System;
using UnityEngine;

[Serializable]
public class SkillBarValuesData
{
	[SerializeField]
	private UIProgressBar bar;

	[SerializeField]
	private UILabel skillName;

	[SerializeField]
	private UILabel skillValue;

	public UIProgressBar Bar
	{
		get
		{
			return this.bar;
		}
	}

	public UILabel SkillName
	{
		get
		{
			return this.skillName;
		}
	}
	
	public UILabel Value
	{
		get
		{
			return this.skillValue;
		}
	}
}
