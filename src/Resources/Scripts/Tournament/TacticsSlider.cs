/*
 * Maps a stepped slider onto a list of tactics and writes the result into a shared byte dictionary
 * keyed by tactic id. The thumb's 0..1 value gives both a list index and a rounded percentage. On
 * each slider change the value is stored, then the change, drag and ghost handlers run. Init sets
 * the defaults before SetSlider reads the stored value, and subclasses override SetSlider,
 * DataValue and OnValueChanged to change how values are read and written.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;

using Common.Models.StorageModels.GridStorageItems;
using Obravel.Storage;

public class TacticsSlider : MonoBehaviour
{
    // constants
    protected const float defaultValue = 0.5f;
    // delegates
    public Action<TacticsSlider> onValueChanged;
	public Action<TacticsSlider> onDragging;
	public Action<TacticsSlider> onReleased;
    public Action<TacticsSlider, bool> infoPressAction;
	
	// data
    public UISlider thumbSlider;
    public UILabel valueLabel;

    [SerializeField]
    private UILabel titleLabel;
    [SerializeField]
    private GhostSlider ghostSlider;
    private List<KeyValuePair<byte, TacticGRSI>> tacticsList;

    /// <summary>
    /// Init replaces this with the caller's dictionary, so every write here lands in that shared
    /// instance.
    /// </summary>
    private Dictionary<byte, object> tacticValues;

    [SerializeField]
    private Collider thumbCollider;

    protected List<KeyValuePair<byte, TacticGRSI>> TacticsList
    {
        get
        {
            if (tacticsList == null)
            {
                tacticsList = new List<KeyValuePair<byte, TacticGRSI>>();
            }
            return tacticsList;
        }
    }
    protected Dictionary<byte, object> TacticValues
    {
        get
        {
            if (tacticValues == null)
            {
                tacticValues = new Dictionary<byte, object>();
            }
            return tacticValues;
        }
    }

    public TacticsDiscipline Discipline { get; private set; }

    public float ValueNorm
    {
        get { return thumbSlider.value; }
        set { thumbSlider.value = value; }
    }
    public byte ValueIndex
    {
        // Index is the thumb value over the step size, rounded and clamped to the last item; e.g.
        // 5 tactics give steps of 0.25, so 0.6 → 2.4 + 0.5 → 2.
        get { byte index = (byte)((ValueNorm / DeltaValue) + 0.5f); return index >= TacticsList.Count ? (byte)(TacticsList.Count - 1) : index; }
        // Setting an index puts the thumb on that step, e.g. index 3 of 5 → 0.75, clamped to 0..1.
        set { ValueNorm = value * DeltaValue; if (ValueNorm < 0f) ValueNorm = 0f; else if (ValueNorm > 1f) ValueNorm = 1f; }
    }
    /// <summary>
    /// Thumb value as a rounded percentage, e.g. 0.604 → 60.9 → 60.
    /// </summary>
    public virtual byte DataValue { get { return (byte)((ValueNorm * 100) + 0.5f); } }
    protected virtual float DeltaValue { get { return 1f / (TacticsList.Count - 1); } }

    public TacticGRSI CurrentData { get { return TacticsList[ValueIndex].Value; } }

	[SerializeField] private byte[] allTacticIds;
    /// <summary>
    /// A serialized id list is used as is; otherwise the ids are taken from the tactic keys once
    /// and cached.
    /// </summary>
    public byte[] AllTacticIds { get { if (allTacticIds == null || allTacticIds.Length == 0) allTacticIds = TacticsList.Select(x => x.Key).ToArray(); return allTacticIds; } }

	// init
	private void Awake()
	{
		// Every slider change goes through OnValueChanged, and thumb presses drive the drag and
		// release callbacks.
		thumbSlider.onChange.Add(new EventDelegate(OnValueChanged));

        thumbSlider.OnThumbPress += OnThumbPress;
	}
    public void Init(TacticsDiscipline discipline, List<KeyValuePair<byte, TacticGRSI>> tactics, Dictionary<byte, object> TacticValues, string title, Action<TacticsSlider, bool> infoPressed)
    {
        this.titleLabel.text = title;
        this.Discipline = discipline;
        this.tacticsList = tactics;
        this.tacticValues = TacticValues;
        // The thumb starts at the middle so that SetSlider can read an index before the stored
        // value is applied.
        this.ValueNorm = defaultValue;
        SetSlider();
        // One slider step per tactic, matching the index math of ValueIndex.
        thumbSlider.numberOfSteps = TacticsList.Count;

        infoPressAction = infoPressed;
    }
    public void SetupGhost(float ghostTarget = 1f)
    {
        // An existing ghost is only shown again, and ghostTarget is not applied to it.
        if (ghostSlider != null)
        {
            ghostSlider.gameObject.SetActive(true);
            return;
        }
        var ghostSliderTemplate = Resources.Load<GameObject>("GUI/GhostSlider");
        ghostSlider = ((GameObject)Instantiate(ghostSliderTemplate)).GetComponent<GhostSlider>();
        ghostSlider.gameObject.transform.SetParent(this.gameObject.transform);
        // The ghost is loaded from Resources, parented here, shifted 64 units right and started
        // from the current thumb value.
        ghostSlider.gameObject.transform.localPosition = new Vector3(8f * 8, 0, 0);
        ghostSlider.gameObject.transform.localScale = new Vector3(1, 1, 1);
        ghostSlider.Init(thumbSlider.value, ghostTarget);
        ghostSlider.UpdateSpeed(0.035f);
    }
    public void Reset()
    {
        // The discipline is taken from the grandparent object, and the tactic list is rebuilt from
        // the serialized ids only when it is empty.
        Discipline = transform.parent.parent.GetComponent<TacticsDiscipline>();
        if (tacticsList == null || tacticsList.Count == 0)
        {
            tacticsList = new List<KeyValuePair<byte,TacticGRSI>>();
            foreach (var id in allTacticIds)
            {
                tacticsList.Add(new KeyValuePair<byte, TacticGRSI>(id, Storage.GetGrid<TacticGSI>().Values[id]));
            }
        }
    }
    public bool IsGrouped()
    {
        return tacticsList.Count > 1;
    }

    public void AddValueChangedDelegate(EventDelegate.Callback action)
    {
        thumbSlider.onChange.Add(new EventDelegate(action));
    }
    public void RemoveTutorialChangeDelegate()
    {
        // This clears every change delegate, including those added through
        // AddValueChangedDelegate, and then puts back OnValueChanged so stored values keep
        // updating.
        thumbSlider.onChange.Clear();
        thumbSlider.onChange.Add(new EventDelegate(OnValueChanged));
    }

	// logic
	protected virtual void SetSlider() 
	{
        // The stored value must be a boxed byte, since unboxing to byte fails for any other type;
        // e.g. 75 puts the thumb at 0.75.
        ValueNorm = (byte)TacticValues[AllTacticIds[ValueIndex]] / 100f;
	}
	protected virtual void OnValueChanged() 
	{
        // The value is stored before the callbacks run, so handlers read the updated dictionary.
        UpdateTacticsData();

        if (onValueChanged != null)
            onValueChanged(this);
		if (onDragging != null)
			onDragging(this);

        if (ghostSlider != null)
        {
            ghostSlider.UpdateStartPoint(thumbSlider.value);
        }
	}
	private void OnThumbPress(bool isPress) 
	{
		if (isPress)
			onDragging(this);
		else
			onReleased(this);
	}
    public void OnInfoPress()
    {
        if (infoPressAction != null)
            infoPressAction(this, true);
    }
    public void OnInfoRelease()
    {
        if (infoPressAction != null)
            infoPressAction(this, false);
    }
    public void Block()
    {
        try
        {
            thumbCollider.enabled = false;
        }
        catch { }
    }
    public void UnBlock()
    {
        thumbCollider.enabled = true;
    }

    protected void ResetTacticsGroup()
    {
        TacticValues.Clear();
        foreach (var id in AllTacticIds)
        {
            // Values are stored as boxed bytes, which is what SetSlider unboxes.
            TacticValues.Add(id, (byte)0);
        }
    }
    protected void UpdateTacticsData()
    {
        // With an empty list ValueIndex comes out as 255, so this check skips the write.
        if (TacticsList.Count > ValueIndex)
            TacticValues[TacticsList[ValueIndex].Key] = DataValue;
    }
    public byte GetMyTacticID()
    {
        return TacticsList[ValueIndex].Key;
    }

    #region tutorial highlight
    TutorialHighlight highlight;
    public void TutorialHighlight(bool _active)
    {
        if (_active)
        {
            // The highlight is created once from the Background child and reused on later calls.
            if (highlight == null)
                highlight = ScreenElementsHelper.GetWidgetHighlight(transform.Find("Background").GetComponent<UIWidget>(),-8 * 4, 0);
            highlight.gameObject.SetActive(true);
        }
        else
        {
            if (highlight != null)
                highlight.gameObject.SetActive(false);
            // Turning the highlight off also hides the ghost slider.
            if (ghostSlider != null)
                ghostSlider.gameObject.SetActive(false);
        }
    }
    #endregion
}
