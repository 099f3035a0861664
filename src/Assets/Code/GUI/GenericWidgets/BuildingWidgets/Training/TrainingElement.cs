/*
 * Shows one fighter's training countdown as a world-space widget with a label, portrait and
 * progress bar. Init or InitTutorial fills the widget, parents it under the world UI root and
 * copies a position onto it. FixedUpdate then refreshes the countdown and progress about every
 * 0.15 seconds until the end time passes.
 */
using UnityEngine;
using Obravel.Common;
using Assets.Scripts.Helper;
using Common.Models.StorageModels.GridStorageItems;
using Obravel.Storage;

public class TrainingElement : MonoBehaviour
{
    /// <summary>
    /// Identifies which fighter this widget belongs to; set only in Init, so InitTutorial leaves it
    /// at its default.
    /// </summary>
    public long fighterId { get; private set; }

    [SerializeField]
    private UILabel type, leftTime;
    [SerializeField]
    private UITexture portrait;
    [SerializeField]
    private UIProgressBar timeProgressBar;

    /// <summary>
    /// Same units as CustomDate.Now; InitTutorial sets timeEnd to timeStart plus trainTime*60, so
    /// trainTime 5 gives an end 300 units later.
    /// </summary>
    private int timeStart;
    private int timeEnd;

    /// <summary>
    /// Once true, FixedUpdate skips all refresh work; nothing here resets it.
    /// </summary>
    private bool complete;

    private TrainingHelper.TimingModel data;

    /// <summary>
    /// Accumulates fixed-step time; with a 0.02 step it passes interval about every eighth call.
    /// </summary>
    private float currentTime;
    private float interval = 0.15f;
    public void Init(TrainingHelper.TimingModel _data, Transform _parent)
    {
        data = _data;
        fighterId = _data.trainingDto.FighterId;
        type.text = Storage.GetGrid<TrainingTypeGSI>().Get(data.trainingDto.StorageTrainingId).ShortName;
        transform.parent = GymDesignManager.Instance.worldUIroot.transform;
        timeProgressBar.value = 0;

        UpdateWidget(_parent);
    }

    public void UpdateWidget(Transform _parent)
    {
        leftTime.text = Util.IntToTimeString(timeEnd - CustomDate.Now, 2);
        timeStart = data.timeOfStart;
        timeEnd = data.timeOfEnd;


        portrait.mainTexture = IconManager.Instance.GetIcon(IconType.FighterFace, data.trainingDto.FighterId);

        // Copies placement from _parent on each call, so a repeated UpdateWidget moves the widget
        // again.
        Util.CopyTransform(transform, _parent, true, false, true);
    }

    public void InitTutorial(int trainTime, byte trainingType, Texture2D fighterTexture, GymBoughtItem boughtItem)
    {
        type.text = Storage.GetGrid<TrainingTypeGSI>().Get(trainingType).ShortName;
        leftTime.text = Util.IntToTimeString(timeEnd - CustomDate.Now, 2);
        timeStart = CustomDate.Now;
        timeEnd = timeStart + trainTime*60;
        portrait.mainTexture = fighterTexture;
        timeProgressBar.value = 0;
        transform.parent = GymDesignManager.Instance.worldUIroot.transform;

        // Without a scene item, the widget keeps its current placement.
        if (boughtItem.GymSceneItem != null)
            Util.CopyTransform(transform, boughtItem.GymSceneItem.modelParent.transform, true, false, true);

        if (boughtItem.GymSceneItem != null)
                boughtItem.GymSceneItem.SetCollectableType(CollectType.NONE);
    }

    void FixedUpdate()
    {
        if (currentTime > interval)
        {
            currentTime = 0;

            if (complete) return;

            if (CustomDate.Now < timeEnd)
            {
                if (!gameObject.activeSelf)
                    gameObject.SetActive(true);

                leftTime.text = Util.IntToTimeString(timeEnd - CustomDate.Now, 2);
                timeProgressBar.value = TrainingHelper.Instance.Progress(timeEnd, timeStart);
            }
            else
            {
                // Hides the widget first, so the completed text is written while it is inactive.
                gameObject.SetActive(false);

                leftTime.text = I2.Loc.ScriptLocalization.Game_Common.completed;
                complete = true;
            }
        }

        currentTime += Time.fixedDeltaTime;
    }


}
