/*
 * Wraps one gym item the player owns: the constructor copies placement and timestamps from a
 * GymItemDTO and reads tier, prices, description and display name from the ItemGSI storage row for
 * that item. The grid position is nullable, and an item counts as placed on the gym only while
 * PositionX has a value. Training state moves through ProvideTraining, StartTraining and
 * FinishTraining, which switch the linked GymItem between training and popularity collection and
 * create or destroy a TrainingElement widget. StartTraining and FinishTraining raise
 * ActivityChanged after InUse changes, so listeners read the new value.
 */
using Assets.Scripts.Helper;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations;
using Common.Operations.DataTransferObjects;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Obravel.Storage;

public class GymBoughtItem
{
    /// <summary>
    /// Backing flag for InUse, set only by StartTraining and FinishTraining.
    /// </summary>
    private bool _InUse = false;
    private GymItem gymSceneItem;
    private TrainingElement trainingElement;
    private TrainingHelper.TimingModel timingModel;
    private List<byte> allowedTrainingTypes;

    public GymBoughtItem()
    { }

    public GymBoughtItem(GymItemDTO gymItem)
    {
        // The storage row is fetched with the id cast to byte, while Popularity and
        // AllowedTrainingTypes look it up with the short ID.
        var row = Storage.GetGrid<ItemGSI>().Get((byte)gymItem.StorageItemId);

        BoughtID = gymItem.Id;
        ID = gymItem.StorageItemId;
        PositionX = gymItem.PositionX;
        PositionY = gymItem.PositionY;
        Rotation = gymItem.Rotation;
        HasEntranceConnection = gymItem.HasEntranceConnection;
        this.changedTime = gymItem.Changed;
        this.generationTime = gymItem.Generated;

        Tier = row.Tier;
        CostGold = row.GetGold(row.Price);
        CostTokens = row.GetTokens(row.Price);
        Description = row.Desciption;
        DisplayName = row.DisplayName;
        // The model name is the storage item id as text, so item 12 loads model "12".
        ModelName = ID.ToString();
    }

    public long BoughtID { get; set; }
    public byte? PositionX { get; set; }
    public byte? PositionY { get; set; }
    public byte? Rotation { get; set; }
    public bool IsBlocked { get; set; }
    public byte? BackupPositionX { get; set; }
    public byte? BackupPositionY { get; set; }
    public byte? BackupRotation { get; set; }
    public bool? HasEntranceConnection { get; set; }
    public short ID { get; set; }
    public int Tier { get; set; }
    public string ModelName { get; set; }
    public string DisplayName { get; set; }

    /// <summary>
    /// True while a training started here is running, or while the scene object reports itself
    /// blocked, even if no training was started.
    /// </summary>
    public bool InUse
    {
        get
        {
            if (_InUse)
            {
                return true;
            }
            if (GymSceneItem != null && GymSceneItem.IsBlocked())
            {
                return true;
            }
            return false;
        }
        private set
        {
            _InUse = value;
        }
    }
    public string Description { get; set; }
    public int CostGold { get; set; }
    public int CostTokens { get; set; }
    /// <summary>
    /// Placement is judged by X alone; ResolveMaxPosition turns a stored 255 into null, which makes
    /// the item count as not placed.
    /// </summary>
    public bool isOnGym
    {
        get
        {
            return PositionX.HasValue;
        }
    }
    public int changedTime { get; set; }
    public int generationTime { get; set; }

    /// <summary>
    /// Computed from the storage row and generationTime on every read, so repeated reads can differ
    /// as time passes.
    /// </summary>
    public int Popularity
    {
        get
        {
            var itemGSI = Storage.GetGrid<ItemGSI>().Get(ID);
            return itemGSI.Regenerate(generationTime);
        }
    }

    public GymItem GymSceneItem
    {
        get
        {
            return gymSceneItem;
        }
        set
        {
            gymSceneItem = value;
        }
    }

    /// <summary>
    /// The row's training type ids are copied into a list on first read and cached, so later
    /// changes to the row are not seen.
    /// </summary>
    public List<byte> AllowedTrainingTypes
    {
        get
        {
            if (allowedTrainingTypes == null)
            {
                allowedTrainingTypes = Storage.GetGrid<ItemGSI>().Get(ID).TrainingTypeIds.ToList();
            }
            return allowedTrainingTypes;
        }
    }

    /// <summary>
    /// The nullable comparisons are lifted: two nulls are equal and null against a value differs,
    /// so moving an item from null to 0 counts as a change. The stored HasEntranceConnection is
    /// nullable, so a stored null always differs from the passed bool.
    /// </summary>
    public bool PositionChanged(byte? newPositionX, byte? newPositionY, byte? newRotation, bool newHasEntranceConnection)
    {
        if ((int?)newPositionX != (int?)PositionX)
            return true;
        if ((int?)newPositionY != (int?)PositionY)
            return true;
        if ((int?)newRotation != (int?)Rotation)
            return true;
        if (newHasEntranceConnection != HasEntranceConnection)
            return true;

        return false;
    }

    /// <summary>
    /// Treats 255 on either axis as no coordinate and replaces it with null; the two axes are
    /// handled independently.
    /// </summary>
    public void ResolveMaxPosition()
    {
        if ((int?)PositionX == 255)
        {
            PositionX = null;
        }
        if ((int?)PositionY == 255)
        {
            PositionY = null;
        }
    }

    /// <summary>
    /// Does nothing without a scene object. A timing model with no training DTO removes any widget.
    /// A training still running sets the collect type to TRAINING and creates the widget once, then
    /// only re-anchors it. A finished training plays the item sound and removes the widget.
    /// </summary>
    public void ProvideTraining(TrainingHelper.TimingModel _timingModel)
    {
        if (GymSceneItem == null)
        {
            return;
        }
        else if (_timingModel.trainingDto == null)
        {
            if (trainingElement != null)
            {
                // The destroyed widget's reference is not cleared here, so a later running
                // training goes to UpdateWidget instead of creating a new one.
                GameObject.Destroy(trainingElement.gameObject);
            }
        }
        else
        {
            timingModel = _timingModel;
            if (timingModel.timeOfEnd > Obravel.Common.CustomDate.Now)
            {
                GymSceneItem.SetCollectableType(CollectType.TRAINING);
                if (trainingElement == null)
                {
                    // The widget is built from the "GUI/Training" resource with no parent and then
                    // given the item's model transform in Init.
                    trainingElement = NGUITools.AddChild(null, (GameObject)Resources.Load("GUI/Training")).GetComponent<TrainingElement>();
                    trainingElement.Init(timingModel, GymSceneItem.modelParent.transform);
                }
                else
                {
                    trainingElement.UpdateWidget(GymSceneItem.modelParent.transform);
                }
            }
            else
            {
                GymSceneItem.ItemSound(true);
                if (trainingElement != null)
                {
                    GameObject.Destroy(trainingElement.gameObject);
                }
            }
        }
    }


    public event Assets.Scripts.User.ActivityInterruptedEventHandler ActivityChanged;

    public void StartTraining()
    {
        InUse = true;

        if (this.ActivityChanged != null)
        {
            this.ActivityChanged();
        }
    }

    /// <summary>
    /// Resets collection to POPULARITY and clears InUse before notifying listeners, so handlers see
    /// the finished state.
    /// </summary>
    public void FinishTraining()
    {
        if (gymSceneItem != null)
        {
            gymSceneItem.SetCollectableType(CollectType.POPULARITY);
            gymSceneItem.ItemSound(false);
        }

        InUse = false;

        if (trainingElement != null)
        {
            GameObject.Destroy(trainingElement.gameObject);
        }

        if (ActivityChanged != null)
        {
            ActivityChanged();
        }
    }
}
