/*
 * Copies fillAmount into the sprite's fill every frame, in edit mode too, so changing this field
 * drives the sprite.
 */
using System;
using UnityEngine;

[ExecuteInEditMode, RequireComponent(typeof(UISprite))]
public class AnimatedFill : MonoBehaviour
{
	private UISprite mWidget;

	[Range(0f, 1f)]
	public float fillAmount = 1f;

	private void Awake()
	{
		this.mWidget = base.GetComponent<UISprite>();
	}

	private void Update()
	{
		this.mWidget.fillAmount = this.fillAmount;
	}
}
