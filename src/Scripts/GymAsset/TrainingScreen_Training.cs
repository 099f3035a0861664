/*
 * Grid entry for a training type: Init stores the type ID and its data, sets the name and an
 * optional texture, and leaves the time cost empty. No reset callback is registered here. After
 * the base restyle, inactive entries also fade the first child sprite to half alpha.
 */
using UnityEngine;
using System;

using I2.Loc;

using Common.Enums;
using Common.Operations.DataTransferObjects;

using Obravel.Storage;
using Common.Models.StorageModels.GridStorageItems;

public class TrainingScreen_Training : TrainingScreenElement {

	public TrainingTypeGRSI TrainingData {get; private set;}

	public void Init(byte trainingTypeGRSIId, TrainingTypeGRSI trainingData, Texture _tex, Action<GridItem>clickCallback){
		myValueId = trainingTypeGRSIId;
		originalGlow = glow.color;
		TrainingData = trainingData;
		SetClickAction(clickCallback);
		nameLabel.text = trainingData.Name;
		if(_tex != null){
			portrait.mainTexture = _tex;
		}
		timeCost.text = string.Empty;
		myValueName = trainingData.Name;
	}

	public override void SetState (GridItem.State theState)
	{
		base.SetState(theState);
		if(theState == State.inactive){
			this.GetComponentInChildren<UISprite>().alpha = 0.5f;
		}
	}
}
