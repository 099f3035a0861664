/*
 * Long-lived manager for the unit system, the graphics quality and a one-shot action for when
 * loading ends. Quality is kept in PlayerPrefs and read from there on each access. Setting it
 * re-applies shadows to the current gym at once, and only HIGH turns on dynamic gym shadows and
 * soft light shadows.
 */
using System;
using UnityEngine;

public class GameManager : Singleton<GameManager>
{
    private const string QualityKey = "QualitySettingLevel";

    public ChosenMeasuringSystem chosenMeasuringSystem = ChosenMeasuringSystem.Metrical;

    private Action finishLoadAction;

    public QualitySettingLevels currentQuality
    {
        // MEDIUM is used when nothing has been saved yet.
        get { return (QualitySettingLevels)PlayerPrefs.GetInt(QualityKey, (int)QualitySettingLevels.MEDIUM); }
        set
        {
            PlayerPrefs.SetInt(QualityKey, (int)value);
            PlayerPrefs.Save();

            // With no current gym, the new level is only stored and applies the next time shadows
            // are set.
            GymType gym = Singleton<GymDesignManager>.Instance.CurrentGym;
            if (gym != null)
            {
                SetLightShadowType(gym.CameraManager.GymLight);
                gym.UpdateItemsShadowSystem(UseDynamicShadowsOnGym());
            }
        }
    }

    private void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    public bool UseDynamicShadowsOnGym()
    {
        return currentQuality == QualitySettingLevels.HIGH;
    }

    public void SetLightShadowType(Light gymLight)
    {
        if (gymLight != null)
            gymLight.shadows = UseDynamicShadowsOnGym() ? LightShadows.Soft : LightShadows.None;
    }

    /// <summary>
    /// The action runs once, when the next loading of the game is done.
    /// </summary>
    public void SetFinishLoadAction(Action action)
    {
        finishLoadAction = action;
    }

    public void RunFinishLoadAction()
    {
        // The field is cleared before the call, so the action runs once and may set a new action
        // without it being wiped.
        Action action = finishLoadAction;
        finishLoadAction = null;
        if (action != null)
            action();
    }
}
