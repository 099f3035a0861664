/*
 * Represents one placeable piece of gym equipment on a grid: its footprint (width × height) and
 * quarter-turn rotation, its placed state, and its hover/land animation. It also drives selection
 * tinting, the collect icon, a looping 3D sound and a no-way sign. Awake caches the ItemGrid and
 * computes its centre before Init runs. Init then loads the bought-item data and creates the
 * hidden selection grid, the arrows and, if the item is placed, the collector. Each frame, Update
 * raycasts mouse presses against this item and forwards them to callbacks supplied through
 * SetPressCallbacks. SaveGymPosition and ResetGymPoint share a saved position/rotation snapshot so
 * a move can be undone.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Common.Models.StorageModels.GridStorageItems;
using Obravel.Logger;
using Obravel.Storage;

public class GymItem : MonoBehaviour
{
    // set on the prefab:
    public GameObject modelObject;
    public GameObject modelParent;

    public CollectIconBase myCollector;
    /// <summary>
    /// Cleared in OnDestroy; after that SetHasWay still records the blocked flag but no longer
    /// touches the sign.
    /// </summary>
    private bool isAlive = true;
    /// <summary>
    /// Starts true and is overwritten by Init; PlaceMe compares against it so repeated calls with
    /// the same value do nothing.
    /// </summary>
    private bool placed = true;
    /// <summary>
    /// Press and release callbacks invoked from Update; either may be null, which simply skips the
    /// call.
    /// </summary>
    private System.Action<GymItem> onPressed;
    private System.Action<GymItem> onReleased;
    /// <summary>
    /// Cell area of the footprint; rotation swaps Width and Height, so the product is unchanged
    /// (2×3 and 3×2 both give 6).
    /// </summary>
    public int Size
    {
        get
        {
            return Width * Height;
        }
    }

    private ArrowsController arrows;

    private ItemGridSelection selectionGrid;
    [SerializeField]
    private AudioItemGroup myGroup;
    private AudioSource audioSource;
    private AudioClip audioClipLoop;

    [SerializeField]
    private int width;
    [SerializeField]
    private TweenPosition tutorialTweenPosition;
    [SerializeField]
    private int height;
    /// <summary>
    /// Number of quarter turns, kept in 0..3 by RotateRight/RotateLeft; writing it directly changes
    /// neither the footprint nor the model.
    /// </summary>
    public byte rotation;

    // other stuff
    private GameObject shadowPlane;
    private GameObject noWaySign;

    /// <summary>
    /// Seconds accumulated since the last popularity refresh in Update.
    /// </summary>
    private float tick;

    public GameObject HitObject 
    { 
        get 
        {
            return modelParent;
        } 
    }

    public TweenPosition TutorialArrow
    {
        get
        {
            return tutorialTweenPosition;
        }
    }

    public int Width
    {
        get
        {
            return width;
        }
        set
        {
            width = value;
        }
    }

    public int Height
    {
        get
        {
            return height;
        }
        set
        {
            height = value;
        }
    }

    public GameObject ShadowPlane
    {
        get
        {
            // Lazily finds a direct child of modelObject whose name contains "shadow" in any
            // letter case; if several match the last one wins, and if none matches the search
            // repeats on every access.
            if (shadowPlane == null)
            {
                for (int i = 0; i < modelObject.transform.childCount; i++)
                {           
                    Transform prob = modelObject.transform.GetChild(i);
                    if (prob.name.ToLower().Contains("shadow"))
                    {
                        shadowPlane = prob.gameObject;
                    }
                }  
            }
            return shadowPlane;
        }
    }

    /// <summary>
    /// Passing true hides the shadow plane, passing false shows it; items without a shadow child
    /// are left untouched.
    /// </summary>
    public void SetShadowSystem(bool useDynamic)
    {
        if (ShadowPlane != null)
        {
            ShadowPlane.SetActive(!useDynamic);
        }
    }

    private ArrowsController Arrows
    {
        get
        {
            if (arrows == null)
            {
                // Created on first access from Resources and parented at this item's local origin,
                // so Init, Show and Hide all share one instance.
                arrows = ((GameObject)Instantiate(Resources.Load<GameObject>(@"Items/Stuff/Arrows"))).GetComponent<ArrowsController>();
                arrows.transform.SetParent(this.transform);
                arrows.transform.localPosition = Vector3.zero;
            }
            return arrows;
        }
    }

    private GameObject NoWaySign
    {
        get
        {
            if (noWaySign == null)
            {                
                // Without a MeshFilter, or with a zero-height mesh, the sign gets no offset, which
                // also keeps 1/selHeight from dividing by zero.
                float selHeight = 0;
                
                noWaySign = (GameObject)Instantiate(Resources.Load<GameObject>(@"Items/Stuff/NoWaySign"));                
                noWaySign.transform.SetParent(this.transform, true);
                noWaySign.transform.localPosition = modelParent.transform.localPosition;
                if (modelObject.GetComponent<MeshFilter>())
                {
                    selHeight = modelObject.GetComponent<MeshFilter>().mesh.bounds.size.y;
                }              
                if (selHeight > 0)
                {
                    // Moves the sign along its own z axis by the mesh height plus its reciprocal;
                    // for a height of 2 that is -(2 + 0.5) = -2.5.
                    noWaySign.transform.Translate(0, 0, - selHeight - (1.0f / selHeight));
                }
            }
            return noWaySign;
        }
    }

    public bool IsPlaced()
    {
        return placed;
    }

    /// <summary>
    /// Unplacing lifts the item into the hover animation; placing creates the collect icon, but
    /// InstantiateCollectableItem does nothing if one already exists.
    /// </summary>
    public void PlaceMe(bool _p)
    {
        if (_p == placed)
        {
            return;
        }
        placed = _p;
        if (!placed)
        {
            Hover();
        }
        if (placed)
        {
            InstantiateCollectableItem(BoughtID, true);
        }
    }

    public Vector2 RotationGridCorrector
    {
        get
        {
            // Returns a small fixed offset per rotation value: 0 gives (-0.1, 0), 3 gives (0.1,
            // 0), and anything outside 0..3 gives zero.
            switch (rotation)
            {
                case 0: return new Vector2(-0.1f, 0);
                case 1: return new Vector2(0, 0.1f);
                case 2: return new Vector2(0, -0.1f);
                case 3: return new Vector2(0.1f, 0);
                default: return Vector2.zero;
            }
        }
    }

    /// <summary>
    /// Zeroed by InitTouchPoint and set by UpdateTouchPoint to the horizontal offset between the
    /// grabbed point and the item origin.
    /// </summary>
    public Vector3 touchOffset = Vector3.up;

    public Vector3 SavedPosition
    {
        get
        {
            return savedPosition;
        }
    }

    public int ID { get; private set; }
    public long BoughtID { get; private set; } 
    public int IconID { get { return ID; } }    

    public bool hasValidPosition { get; set; }

    /// <summary>
    /// float.MinValue acts as a "never saved" marker; ResetGymPoint tests the x component against
    /// it before restoring anything.
    /// </summary>
    private Vector3 savedPosition = new Vector3(float.MinValue, float.MinValue, float.MinValue);
    /// <summary>
    /// Guards Hover and Land so each runs only when the item is in the opposite state, which keeps
    /// the recorded original positions from being overwritten mid-hover.
    /// </summary>
    public bool isLanded = true;
    private byte savedRotation;

    private bool isPressed;

    private ItemGrid itemGrid;

    public ItemGrid ItemGrid
    {
        get
        {
            if (itemGrid == null)
            {
                // A failure to fetch the grid is only logged, so callers can still receive null.
                try
                {
                    itemGrid = GetComponent<ItemGrid>();
                }
                catch (Exception ex)
                {
                    LogWriter.currentLogWritter.WriteLog("[GymItem] getting grid exception", ex.Message, UnityEngine.LogType.Error);
                }
            }
            return itemGrid;
        }
    }

    private Vector2[] edgePoints;

    public Vector2[] EdgePoints
    {
        get
        {
            // The array is allocated once and refilled on every read, so all callers share and see
            // the same two vectors.
            if (edgePoints == null)
            {
                edgePoints = new Vector2[2];
                edgePoints[0] = new Vector2(0, 0);
                edgePoints[1] = new Vector2(0, 0);
            }

            if (ItemGrid != null)
            {
                // Corners are cells (0,0) and (Width-1, Height-1); a 2×3 item uses cell (1,2). If
                // the grid is missing, the previous values are returned, which are zeros on the
                // first call.
                edgePoints[0] = ItemGrid.GetGridCellPosition(new GridVector(0, 0));
                edgePoints[1] = ItemGrid.GetGridCellPosition(new GridVector(Width - 1, Height - 1));                
            }
            else
            {
                Obravel.Logger.Log.e("[GymItem] Item grid is null");
            }
            return edgePoints;
        }
    }

    /// <summary>
    /// Requires GymManager to know bItemID and requires an ItemGrid on this object, because
    /// Arrows.UpdateSizes reads its grid centre.
    /// </summary>
    public void Init(long bItemID, bool _placed, bool showItemUI = false)
    {
        GymBoughtItem item = GymManager.Instance.Gym.GetBoughtItem(bItemID);

        placed = _placed;

        ID = item.ID;
        BoughtID = item.BoughtID;

        selectionGrid = ItemGridSelection.CreateOnItem(this);
        selectionGrid.Hide();
        // During the tutorial no collect icon is created here even for placed items.
        if (IsPlaced() && !TutorialManager.Instance.isTutorial)
        {
            InstantiateCollectableItem(BoughtID, false);           
        }
        EnableUI(showItemUI);

        Arrows.UpdateSizes(Width, Height, ItemGrid.gridCenterPosition);
        Arrows.Hide();

        hasValidPosition = true;
    }

    #region Training Type Converters

    /// <summary>
    /// Returns storage keys of items whose tier does not exceed the gym's highest tier and that
    /// share at least one training type with the input. Each short is cast unchecked to byte, so
    /// 256 compares as 0.
    /// </summary>
    public static short[] GetStorageIds(IEnumerable<short> trainingTypes)
    {        
        var ids = new List<short>();
        var ttBytes = trainingTypes.Select(t => (byte)t).ToArray();
        foreach (var item in Obravel.Storage.Storage.GetGrid<ItemGSI>().Values)
        {
            if (item.Value.Tier > GymManager.Instance.Gym.HighestGymTier) continue;

            if (item.Value.TrainingTypeIds.Intersect(ttBytes).Any())
                ids.Add(item.Key);
        }
        return ids.ToArray();
    }

    /// <summary>
    /// Union of allowed training types across the given bought items; the HashSet collapses
    /// duplicates.
    /// </summary>
    public static System.Collections.Generic.HashSet<short> GetAllTrainingTypes(Dictionary<long, GymBoughtItem> items)
    {
        var itemsTT = new System.Collections.Generic.HashSet<short>();
        foreach (var item in items)
            item.Value.AllowedTrainingTypes.ForEach(at => itemsTT.Add(at));
        return itemsTT;
    }

    /// <summary>
    /// Same union, but each bought ID is first looked up through GymManager.
    /// </summary>
    public static System.Collections.Generic.HashSet<short> GetAllTrainingTypes(IEnumerable<long> items)
    {
        var itemsTT = new System.Collections.Generic.HashSet<short>();
        foreach (var item in items)
            GymManager.Instance.Gym.GetBoughtItem(item).AllowedTrainingTypes.ForEach(at => itemsTT.Add(at));
        return itemsTT;
    }

    #endregion

    #region Gym item unity events

    private void Update()
    {
        tick += Time.deltaTime;

        #region Mouse input

        // Every GymItem polls the mouse itself, and only the instance whose model is hit records
        // the press.
        if (Input.GetMouseButtonDown(0))
        {
            if (CheckSelection())
            {
                if (onPressed != null) onPressed(this);
                isPressed = true;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (isPressed)
            {
                // A release counts only if the press started on this item, the design phase is
                // active or the pointer is still over the item, and the camera is not moving.
                // isPressed is cleared on every release regardless.
                if (GymDesignManager.Instance.DesignPhaseActive || CheckSelection())
                    if (!GymDesignManager.Instance.CameraManager.isMoving)
                        if (onReleased != null)
                        {
                            onReleased(this);
                            AudioManager.Instance.UIPlayOneShot(UIOneShots.GENERAL);
                            AudioManager.Instance.TransitionToSituation(AudioSituation.MAINGYM);
                        }
                isPressed = false;
            }
        }

        #endregion

        // Roughly every three seconds, outside the design phase, the blocked state is pushed to
        // the collect icon; tick is then reset to zero.
        if (tick > 3.0f)
        {
            if (!GymDesignManager.Instance.DesignPhaseActive && myCollector != null)
            {
                myCollector.UpdatePopularityState(blocked, false);
            }
            tick = 0.0f;
        }
    }

    #endregion

    public AudioItemGroup GetMyGroup()
    {
        return myGroup;
    }

    /// <summary>
    /// Configures a linear-rolloff, fully 3D looping source; groups other than the three listed
    /// leave audioClipLoop as it was, which may be null.
    /// </summary>
    private void SetAudioSource()
    {
        audioSource.minDistance = 21f;
        audioSource.maxDistance = 45f;
        audioSource.spatialBlend = 1.0f;
        audioSource.playOnAwake = true;
        audioSource.loop = true;
        audioSource.dopplerLevel = 0f;
        audioSource.rolloffMode = AudioRolloffMode.Linear;
        audioSource.outputAudioMixerGroup = AudioManager.Instance.audioMixerGroupItem;
        switch (myGroup)
        {
            case AudioItemGroup.STRENGTH:
                audioClipLoop = AudioManager.Instance.GetItemClip(AudioItemGroup.STRENGTH);
                break;

            case AudioItemGroup.CARDIO:
                audioClipLoop = AudioManager.Instance.GetItemClip(AudioItemGroup.CARDIO);
                break;

            case AudioItemGroup.MARTIAL:
                audioClipLoop = AudioManager.Instance.GetItemClip(AudioItemGroup.MARTIAL);
                break;
        }

        audioSource.clip = audioClipLoop;
    }

    public void ItemSound(bool isStart)
    {
        if (isStart)
        {
            // The AudioSource is added and configured on the first start only; a stop before any
            // start does nothing.
            if (audioSource == null)
            {
                audioSource = gameObject.AddComponent<AudioSource>();
                SetAudioSource();
            }
            if (!audioSource.isPlaying)
                audioSource.Play();
        }
        else
        {
            if (audioSource != null)
                audioSource.Stop();
        }
    }

    #region Collectable

    public void SetCollectableType(CollectType collectedType)
    {
        if (myCollector == null)
        {
            Obravel.Logger.Log.e("[GymItem] Collector should be instantiated before set");
            return;
        }
        myCollector.SetType(collectedType);
    }
    public void InstantiateCollectableItem(long itemBoughtID, bool justPlaced = false)
    {
        if (myCollector == null)
        {
            GameObject dirtyTemp = Resources.Load(@"GUI/CollectIcon_Prefab") as GameObject;
            
            myCollector = NGUITools.AddChild(GymDesignManager.Instance.worldUIroot.gameObject, dirtyTemp).GetComponent<CollectIconBase>();

            // Popularity is GeneratePopularity divided by 20, truncated, with a floor of 1: 50
            // gives 2, and 10 gives 0.5, which truncates to 0 and is then raised to 1.
            int popularity = Mathf.Max(1, (int)(Obravel.Storage.Storage.GetGrid<ItemGSI>().Get((short)ID).GeneratePopularity / 20f));

            myCollector.Init(itemBoughtID, popularity, justPlaced);
        }      
    }
    public bool HasSomethingToCollect()
    {
        // False whenever no collector exists, without asking the icon anything.
        return myCollector != null && myCollector.ReasonToShow();
    }
    public void EnableUI(bool _active)
    {
        if (myCollector != null)
        {
            myCollector.ShowNode(_active);
            // Refreshes popularity with true as the second argument, whereas the periodic refresh
            // in Update passes false.
            myCollector.UpdatePopularityState(blocked, true);
        }
    }

    #endregion

    private void OnDestroy()
    {
        isAlive = false;
        if (myCollector != null)
        {
            // The collector lives under the world UI root rather than under this item, so it must
            // be destroyed explicitly.
            Destroy(myCollector.gameObject);
        }
    }

    private void UpdateGridCenter()
    {
        var itemGrid = ItemGrid;
        // Odd dimensions get a 0.5 centre offset and even ones 0; a 3×2 footprint gives (0.5, 0).
        float centerX = Width % 2 != 1 ? 0.0f : 0.5f;
        float centerY = Height % 2 != 1 ? 0.0f : 0.5f;       
        itemGrid.gridCenterPosition = new Vector2(centerX, centerY);
        
        Arrows.UpdateSizes(Width, Height, ItemGrid.gridCenterPosition);
    }

    public void SetPressCallbacks(Action<GymItem> onPressed, Action<GymItem> onReleased)
    {
        this.onPressed = onPressed;
        this.onReleased = onReleased;
    }

    public void ClearPressCallbacks()
    {
        SetPressCallbacks(null, null);
    }

    public void InitTouchPoint()
    {
        touchOffset = Vector3.zero;
    }

    /// <summary>
    /// Temporarily moves the transform to the hit point to turn that world point into a local
    /// position, stores the difference with y flattened, then restores the position. An item at
    /// (1,0,1) grabbed at local (1.5,0.3,2) gets an offset of (0.5,0,1).
    /// </summary>
    private void UpdateTouchPoint(Vector3 point)
    {
        Vector3 position = transform.localPosition;
        transform.position = point;
        touchOffset = transform.localPosition - position;
        touchOffset.y = 0;
        transform.localPosition = position;
    }

    /// <summary>
    /// Snapshots the position and rotation for ResetGymPoint; an initial save skips the landing
    /// effect.
    /// </summary>
    public void SaveGymPosition(bool initial)
    {
        hasValidPosition = true;
        savedRotation = rotation;
        savedPosition = transform.localPosition;
        if (!initial)
        {
            Land();
        }
    }

    /// <summary>
    /// Does nothing if no save has been made. Otherwise it restores the snapshot, lands and unmarks
    /// the item, and asks GymDesignManager to recompute paths, because the occupied cells may have
    /// changed.
    /// </summary>
    public void ResetGymPoint(bool resetRotation)
    {
        if (SavedPosition.x == float.MinValue)
        {
            return;
        }
        transform.localPosition = SavedPosition;
        if (resetRotation)
        {
            SetItemRotation(savedRotation);
        }
        hasValidPosition = true;

        Land();
        Unmark();
        GymDesignManager.Instance.UpdateItemsPath();
    }

    #region HoverEffects
    private Vector3 modelOriPos;
    private Vector3 shadOriPos;
    public Vector3 parentOriPos;
    /// <summary>
    /// Reverses Hover: removes the bobbing tween, restores the parent, model and shadow positions
    /// recorded by Hover, and emits placement dust at the item's position.
    /// </summary>
    public void Land()
    {
        if (isLanded)
        {
            return;
        }
        isLanded = true;
        if (modelParent.GetComponent<TweenPosition>() != null)
        {
            Destroy(modelParent.GetComponent<TweenPosition>());
        }
        modelParent.transform.localPosition = parentOriPos; 
        
        PlacementDust dust = ((GameObject)Instantiate(Resources.Load("Gyms/Stuff/PlacementDust"))).GetComponent<PlacementDust>();
        dust.transform.position = this.transform.position;
        dust.gameObject.layer = 9;
        dust.Init(this);
        dust.Emit();
        modelObject.transform.localPosition = modelOriPos;
        if (ShadowPlane != null && ShadowPlane.activeInHierarchy)
        {
            ShadowPlane.transform.localPosition = shadOriPos;
        }
    }
    public void Hover()
    {
        if (!isLanded)
        {
            return;
        }
        
        modelOriPos = modelObject.transform.localPosition;
        if (ShadowPlane == null)
        {
            shadOriPos = Vector3.zero;
        }
        else
        {
            shadOriPos = ShadowPlane.transform.localPosition;
        }
        parentOriPos = modelParent.transform.localPosition;
        // Ping-pong tween bobbing the parent 0.25 units up and back over 0.7 seconds, with ease
        // in-out.
        TweenPosition tw = modelParent.AddComponent<TweenPosition>();
        tw.from = modelParent.transform.localPosition;
        tw.to = new Vector3(modelParent.transform.localPosition.x, modelParent.transform.localPosition.y + 0.25f, modelParent.transform.localPosition.z);
        tw.duration = 0.7f;
        tw.method = UITweener.Method.EaseInOut;
        tw.style = UITweener.Style.PingPong;

        isLanded = false;
        modelObject.transform.localPosition = new Vector3(modelOriPos.x, modelOriPos.y + 2, modelOriPos.z);
        if (ShadowPlane != null && ShadowPlane.activeInHierarchy)
        {
            // Offsets the shadow against the lift: with model y of 0.5 and shadow y of 0, the
            // model goes to 2.5 and the shadow to -2.5 in the model's space.
            ShadowPlane.transform.localPosition = new Vector3(shadOriPos.x, shadOriPos.y - (2 + modelOriPos.y), shadOriPos.z);
        }
         
    }
    #endregion

    /// <summary>
    /// Turns left `rotation` times to reach 0, then right itemRotation times. Going from 3 to 1
    /// takes three left turns, then one right.
    /// </summary>
    public void SetItemRotation(byte itemRotation)
    {
        Rotate(rotation, true);        
        Rotate(itemRotation, false);
    }

    private bool CheckSelection()
    {        
        Ray toMouse = GymDesignManager.Instance.CameraManager.Camera.ScreenPointToRay(Input.mousePosition);

        // While a touch is active in the UI camera, the world raycast is skipped so UI clicks do
        // not select items.
        if (UICamera.currentTouch != null)
        {   // prevent any raycast if click was used on UI
            return false;            
        }

        RaycastHit hit;
        // Only a hit on modelParent's collider counts; a hit also updates touchOffset as a side
        // effect.
        if (Physics.Raycast(toMouse, out hit) && hit.collider.gameObject == HitObject)
        {
            UpdateTouchPoint(hit.point);
            return true;
        }
        return false;
    }

    /// <summary>
    /// The parameter hides the field; it is used only as a repeat count, and each step updates the
    /// field.
    /// </summary>
    public void Rotate(byte rotation, bool left)
    {
        for (int i = 0; i < rotation; i++)
        {
            if (left)
            {
                RotateLeft();
            }
            else
            {
                RotateRight();
            }
        }
    }

    public void RotateRight()
    {                
        // Increments modulo 4, so 3 becomes 0. Dimensions are swapped before UpdateGridCenter so
        // the centre matches the new footprint, and the cell grid is transposed to match.
        rotation ++;
        rotation %= 4;                      
                
        int temp = Width;
        Width = Height;
        Height = temp;

        UpdateGridCenter();
        if (selectionGrid != null)
        {
            selectionGrid.UpdateSizes(this);
        }
        ItemGrid.Transpose();

        modelParent.transform.Rotate(Vector3.up, 90);     
    }

    public void RotateLeft()
    {        
        // Adding 3 modulo 4 steps back by one without byte underflow, so 0 becomes 3.
        rotation += 3;
        rotation %= 4;
        
        int temp = Width;
        Width = Height;
        Height = temp;

        UpdateGridCenter();
        if (selectionGrid != null)
        {
            selectionGrid.UpdateSizes(this);
        }
        ItemGrid.Transpose();

        modelParent.transform.Rotate(Vector3.up, -90);
    }

    public void MarkCorrect()
    {
        // Every material of the model gets the spectral shader and the valid tint; the layer
        // switch and arrows mark the item as selected.
        foreach (Material m in modelObject.GetComponent<Renderer>().materials)
        {
            m.shader = Shader.Find("mmaManager/BPCML Spectral");            
            m.color = Constants.GYM_ITEM_SELECTION_CORRECT_COLOR;
        }
        modelObject.layer = LayerMask.NameToLayer("SelectedGym");
        hasValidPosition = true;
        ShowArrows();
    }

    public void MarkIncorrect()
    {
        foreach (Material m in modelObject.GetComponent<Renderer>().materials)
        {
            m.shader = Shader.Find("mmaManager/BPCML Spectral");
            m.color = Constants.GYM_ITEM_SELECTION_INCORRECT_COLOR;
        }
        modelObject.layer = LayerMask.NameToLayer("SelectedGym");
        // Same tinting as MarkCorrect, but flags the position as invalid.
        hasValidPosition = false;
        ShowArrows();
    }

    public void Unmark()
    {
        foreach (Material m in modelObject.GetComponent<Renderer>().materials)
        {
            // Materials whose name contains "ence" get the LightmapAlpha shader; all others go
            // back to BPCML with the default colour.
            if (m.name.Contains("ence"))
            {
                m.shader = Shader.Find("mmaManager/LightmapAlpha");
            }
            else 
            {
                m.shader = Shader.Find("mmaManager/BPCML");
            }
            m.color = Constants.GYM_ITEM_DEFAULT_COLOR;
        }
        modelObject.layer = LayerMask.NameToLayer("Gym");
        HideArrows();
    }

    /// <summary>
    /// True after SetHasWay(false) and read by the collector refreshes.
    /// </summary>
    private bool blocked = false;
    public bool IsBlocked()
    {
        return blocked;
    }
    public void SetHasWay(bool state)
    {
        // The flag is stored even on a destroyed item so IsBlocked stays accurate.
        blocked = !state;        
        if (!isAlive)
        {
            return;
        }

        // A blocked item creates or shows the sign. An unblocked one hides it and clears the
        // collector type, but only if the sign was ever created.
        if (!state)
        {
            NoWaySign.SetActive(true);
        }
        else if (noWaySign != null)
        {
            NoWaySign.SetActive(false);            
            if(myCollector != null)
            {
                myCollector.SetType(CollectType.NONE);           
            }
        }
    }

    private void ShowArrows()
    {
        Arrows.Show();
    }

    public void HideArrows()
    {
        Arrows.Hide();
    }

    public void ShowSelectedGrid()
    {
        if (selectionGrid != null) selectionGrid.Show();
    }

    public void HideSelecedGrid()
    {
        if (selectionGrid != null) selectionGrid.Hide();
    }
    private void Awake()
    {
        // Caches the grid and centre before Init, which relies on gridCenterPosition.
        itemGrid = GetComponent<ItemGrid>();
        UpdateGridCenter();        
    }       

    public void ActivateTutorialObject(bool addBlinker = true)
    {
        // Reuses an existing arrow or loads one; GetOrAddComponent keeps a single blinker across
        // repeated calls.
        if( tutorialTweenPosition != null )
        {
            tutorialTweenPosition.gameObject.SetActive(true);
        }
        else
        {
            tutorialTweenPosition = LoadTutorialTween();
        }

        if (addBlinker)
        {
            gameObject.GetOrAddComponent<SelectionBlinker>();
        }
    }    

    TweenPosition LoadTutorialTween()
    {
        GameObject arrowPrefab = Resources.Load<GameObject>(@"Items/Stuff/TutorialArrow3D");
        GameObject arrow = (GameObject)Instantiate(arrowPrefab);
        // The arrow is parented to modelParent, so it follows rotation and hover, sits 0.25 units
        // up and is turned 135° about y.
        arrow.transform.SetParent(modelParent.transform, false);
        arrow.transform.localPosition = Vector3.zero;
        arrow.transform.Translate(0, 0.25f, 0);
        arrow.transform.localEulerAngles = new Vector3(0, 135, 0);

        return arrow.GetComponent<TweenPosition>();
    }

    public void DeActivateTutorialObject(bool unmark = true)
    {
        if( tutorialTweenPosition != null )
        {
            tutorialTweenPosition.gameObject.SetActive(false);
        }
        if (unmark)
        {
            Unmark();
        }
    }

    public void ResetShader()
    {
        // Only the first material of each renderer is changed, using the cached static shaders.
        modelObject.GetComponent<Renderer>().material.shader = ShaderBPCML;

        if(tutorialTweenPosition != null )
        {
            tutorialTweenPosition.gameObject.GetComponent<Renderer>().material.shader = UnlitTransparent;
        }
    }
    // For perfomance reasons, we will use static shaders
    static Shader shaderBPCML;
    /// <summary>
    /// Cached statically so Shader.Find runs once for all items.
    /// </summary>
    public static Shader ShaderBPCML
    {
        get
        {
            if (shaderBPCML == null)
            {
                shaderBPCML = Shader.Find("mmaManager/BPCML");
            }
            return shaderBPCML;
        }
    }

    static Shader unlitTransparent;
    public static Shader UnlitTransparent
    {
        get
        {
            if (unlitTransparent == null)
            {
                unlitTransparent = Shader.Find("Unlit/Transparent Cutout");
            }
            return unlitTransparent;
        }
    }

    private Action popCallback;

    public void TutorialShowPopupCollector(Action doneCallback,float delay)
    {
        popCallback = doneCallback;
        // Stores the callback and calls ShowPopupCollector by name after delay seconds.
        Invoke("ShowPopupCollector", delay);
    }

    private void ShowPopupCollector()
    {
        // In the tutorial the icon is created without Init, and TutorialActivate is given
        // TutorialIconPop to call back.
        if (myCollector == null)
        {
            GameObject dirtyTemp = Resources.Load(@"GUI/CollectIcon_Prefab") as GameObject;
            myCollector = NGUITools.AddChild(GymDesignManager.Instance.worldUIroot.gameObject, dirtyTemp).GetComponent<CollectIconBase>();
        }
        myCollector.TutorialActivate(this, TutorialIconPop);
    }

    private void TutorialIconPop()
    {
        if (popCallback != null)
        {
            popCallback();
        }
        // Cancelling first restarts the two-second timer, so repeated pops lead to a single
        // destroy.
        CancelInvoke("DestroyCollector");
        Invoke("DestroyCollector", 2);
    }

    private void DestroyCollector()
    {
        // Destroys only the icon object, two seconds after the last tutorial pop.
        Destroy(myCollector.gameObject);
    }
}
