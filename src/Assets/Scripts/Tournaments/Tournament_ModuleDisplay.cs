/*
 * Lays out a tournament bracket as a tree of NGUI modules and highlights a path through it. Init
 * builds the tree top down from the data nodes: each module loads an end or middle prefab for each
 * child, attaches it under one of two anchors and initializes it with half its own spacing level,
 * so branches nearer the root spread widest. Scrolling calls Rescale, which squeezes anchor
 * spacing between minSqueeze and the original spacing. Highlight signals run upward through
 * ListenToTrail from a clicked module toward the root and stop where a match has no winner, while
 * HighlightTrail(0) clears downward.
 */
using System;
using Common.Enums;
using Common.Operations.DataTransferObjects;
using Common.Operations.DataTransferObjects.Tournament;
using UnityEngine;

using Random = UnityEngine.Random;

public class Tournament_ModuleDisplay : MonoBehaviour
{
    public Tournament_ModuleData data;//data bracket dto
    /// <summary>
    /// Set in Init; the root has none, so upward highlighting ends there.
    /// </summary>
    Tournament_ModuleDisplay parentDisplay;
    /// <summary>
    /// Created by Init only when the matching data child exists.
    /// </summary>
    Tournament_ModuleDisplay firstChildDisplay;
    Tournament_ModuleDisplay secondChildDisplay;


    //scaling anchors for children
    [SerializeField]
    GameObject firstAnchor;
    [SerializeField]
    GameObject secondAnchor;

    //visual elements

    [SerializeField]
    UISprite topTrail;//left line

    [SerializeField]
    UISprite botTrail;//right line

    [SerializeField]
    UISprite parentTrail;//outgoing line to next module

    //texts
    [SerializeField]
    UITexture topPortrait;

    [SerializeField]
    UITexture botPortrait;

    [SerializeField]
    UILabel topName;


    [SerializeField]
    UILabel botName;

    [SerializeField]
    int moduleWidth;

    [SerializeField]
    float minSqueeze;

    [SerializeField]
    GameObject infoButton;

    //fighter dtos
    FighterSimpleDTO redFighter;
    FighterSimpleDTO blueFighter;

    /// <summary>
    /// The first anchor's y as placed in the prefab, read once in Init before the anchor moves;
    /// anchor spacing is this value times iteration.
    /// </summary>
    public float originalSize;
    bool fightStarted;

    Action deselectCallback;
    /// <summary>
    /// Last Rescale factor, between 0 and 1, where 1 means full spacing.
    /// </summary>
    float shrinkSize = 1;

    bool? topWinner = null;//link to bracket data, otherwise null

    public float iteration;//how many degrees of separation from the final module, 0 being final

    [SerializeField]
    UIWidget mainWidget;

    /// <summary>
    /// subAction runs on this module before its children exist, so it reaches every module in the
    /// tree, parent before children.
    /// </summary>
    public void Init(Tournament_ModuleData _data, float _iteration, Action<Tournament_ModuleDisplay> subAction, Tournament_ModuleDisplay _parent)
    {
        data = _data;
        subAction(this);
        parentDisplay = _parent;

        // End modules always use 1, and the others use the passed level and give their children
        // half of it. A root at 4 gives children 2, grandchildren 1, and leaves 1 whatever they
        // are passed.
        iteration = IsEndModule() ? 1 : _iteration;//set iteration
        GameObject endModulePrefab = (GameObject)Resources.Load("GUI/ScreenElements/TournamentEndModule");
        GameObject midModulePrefab = (GameObject)Resources.Load("GUI/ScreenElements/TournamentMidModule");

        // Anchors start at ±originalSize × iteration, so an original y of 50 at iteration 2 places
        // them at 100 and -100.
        originalSize = firstAnchor.transform.localPosition.y;
        firstAnchor.transform.localPosition = new Vector3(firstAnchor.transform.localPosition.x, originalSize * iteration, firstAnchor.transform.localPosition.z);
        secondAnchor.transform.localPosition = new Vector3(secondAnchor.transform.localPosition.x, -originalSize * iteration, secondAnchor.transform.localPosition.z);

        //recursively setup children modules
        if (data.firstChild != null)
        {
            // The middle prefab is used when the child has a first child, and the end prefab
            // otherwise.
            GameObject prefab = data.firstChild.firstChild != null ? midModulePrefab : endModulePrefab;
            firstChildDisplay = NGUITools.AddChild(firstAnchor, prefab).GetComponent<Tournament_ModuleDisplay>();
            // Recursion completes the first child's whole branch before starting the second's.
            firstChildDisplay.Init(data.firstChild, iteration / 2f, subAction, this);
        }
        if (data.secondChild != null)
        {
            GameObject prefab = data.secondChild.firstChild != null ? midModulePrefab : endModulePrefab;
            secondChildDisplay = NGUITools.AddChild(secondAnchor, prefab).GetComponent<Tournament_ModuleDisplay>();
            secondChildDisplay.Init(data.secondChild, iteration / 2f, subAction, this);
        }

        Util.ResetTransform(transform);
        // Modules without a bracket DTO keep the prefab's labels and portraits.
        if (data.bracketDTO != null)
        {
            SetupDisplay();
        }
    }

    public void ListenToScroll(float scrollAmount)
    {
        Rescale(scrollAmount);
    }

    /// <summary>
    /// Recomputes levels down the tree with the same halving as Init but does not move anchors; the
    /// new values take effect on the next Rescale.
    /// </summary>
    public void SetIteration(float i)
    {
        iteration = IsEndModule() ? 1 : i;
        if (firstChildDisplay != null)
        {
            firstChildDisplay.SetIteration(i / 2f);
        }
        if (secondChildDisplay != null)
        {
            secondChildDisplay.SetIteration(i / 2f);
        }
    }

    //shrink anchor transforms to position new anchor positions
    void Rescale(float multiplier)
    {
        // Shrink is multiplier to the power iteration, clamped to [0, 1], so higher levels shrink
        // faster when the multiplier is below 1. Multiplier 0.5 at iteration 2 gives 0.25, placing
        // the anchor a quarter of the way from minSqueeze × 2 to originalSize × 2; a multiplier of
        // 1 or more restores full spacing.
        shrinkSize = Mathf.Clamp(Mathf.Pow(multiplier, iteration), 0f, 1f);//compute raw shrink size

        firstAnchor.transform.localPosition = new Vector3(firstAnchor.transform.localPosition.x, Mathf.Lerp(minSqueeze * iteration, originalSize * iteration, shrinkSize), firstAnchor.transform.localPosition.z);//shrink
        secondAnchor.transform.localPosition = new Vector3(secondAnchor.transform.localPosition.x, -Mathf.Lerp(minSqueeze * iteration, originalSize * iteration, shrinkSize), secondAnchor.transform.localPosition.z);
    }

    //setup display from dto being held
    public void SetupDisplay()
    {
        // topWinner stays null while the match has no winner, which blocks highlighting through
        // this module.
        if (data.bracketDTO.WinnerFighterId.HasValue)
        {
            topWinner = data.bracketDTO.WinnerFighterId == data.bracketDTO.FirstFighterId;
        }
        topName.text = data.bracketDTO.FirstFighterName;
        botName.text = data.bracketDTO.SecondFighterName;

        // Both fighter ids must have values, since Value on an empty nullable throws
        // InvalidOperationException.
        topPortrait.mainTexture = IconManager.Instance.GetIcon(IconType.FighterFace, data.bracketDTO.FirstFighterId.Value);
        botPortrait.mainTexture = IconManager.Instance.GetIcon(IconType.FighterFace, data.bracketDTO.SecondFighterId.Value);
    }

    public int GetWidth()
    {
        return moduleWidth;
    }

    /// <summary>
    /// The deselect callback runs first; then level 3 lights this module's outgoing line and info
    /// button and starts the upward chain.
    /// </summary>
    public void FightClicked()
    {
        if (deselectCallback != null)
        {
            deselectCallback();
        }
        HighlightTrail(3);
    }

    public void OpenInfo()
    {
        TournamentBreakdown tb = (TournamentBreakdown)ScreensManager.Instance.OpenNewBundleScreen(MMAScreen_Type.Fight_Tournament_FightInfo, true);
        tb.Init(data.bracketDTO);//show info
    }

    public void SetDeselectAction(Action cb)
    {
        deselectCallback = cb;
    }

    /// <summary>
    /// Listens to the highlighting of a trail from the two children.
    /// </summary>
    /// <param name="child">Child that sent the signal.</param>
    public void ListenToTrail(Tournament_ModuleDisplay child)
    {
        // A signal from the first child maps to 1 (top trail), and any other to 2 (bottom trail).
        HighlightTrail(child == firstChildDisplay ? (byte)1 : (byte)2);
    }

    /// <summary>
    /// Highlights the trail bar in question, sends the highlight to parent and sends the unhighlight message to the parent of the other child trail.
    /// </summary>
    /// <param name="which">Which option the highlight is preferred to merge at.</param>
    public void HighlightTrail(byte which)
    {
        // Without a bracket DTO only clearing (0) goes on.
        if(data.bracketDTO == null && which > 0)
        {
            return;
        }
        if (IsEndModule())//end module
        {
            // An end module treats 1, 2 and 3 alike: it shows the trail on the winner's side and
            // forwards the signal upward, or does nothing if the winner is unknown.
            if (which > 0)//selecting for both top and bottom, this is an end module
            {
                if (topWinner == null)
                {
                    return;
                }
                topTrail.gameObject.SetActive((bool)topWinner);
                botTrail.gameObject.SetActive(!((bool)topWinner));
                if (parentDisplay != null)
                {
                    parentDisplay.ListenToTrail(this);
                }
            }
            else
            {
                // Clearing an end module hides only its two trails, as it has no children to pass
                // the signal to.
                topTrail.gameObject.SetActive(false);
                botTrail.gameObject.SetActive(false);
            }
        }
        else//middle module
        {
            // Upward highlighting stops at the first middle module whose match has no winner.
            if (topWinner == null && which > 0)//not an end module, and not full selection, and not ready for breakdown
            {
                return;
            }
            switch (which)
            {
                // Clearing hides this module's lines and info button and passes 0 to both
                // children, which sweeps the whole subtree.
                case 0:
                    {
                        parentTrail.gameObject.SetActive(false);
                        topTrail.gameObject.SetActive(false);
                        botTrail.gameObject.SetActive(false);
                        if (firstChildDisplay != null)
                            firstChildDisplay.HighlightTrail(0);
                        if (secondChildDisplay != null)
                            secondChildDisplay.HighlightTrail(0);
                        infoButton.SetActive(false);
                        break;
                    }
                // Levels 1 and 2 light the outgoing line and the side the signal came from, then
                // continue to the parent.
                case 1:
                    {
                        parentTrail.gameObject.SetActive(true);
                        topTrail.gameObject.SetActive(true);
                        botTrail.gameObject.SetActive(false);
                        if (parentDisplay != null)
                        {
                            parentDisplay.ListenToTrail(this);
                        }
                        break;
                    }
                case 2:
                    {
                        parentTrail.gameObject.SetActive(true);
                        topTrail.gameObject.SetActive(false);
                        botTrail.gameObject.SetActive(true);
                        if (parentDisplay != null)
                        {
                            parentDisplay.ListenToTrail(this);
                        }
                        break;
                    }
                // Level 3 lights only the outgoing line and info button, leaving the top and
                // bottom trails as they were.
                case 3:
                    {
                        parentTrail.gameObject.SetActive(true);
                        if (parentDisplay != null)
                        {
                            parentDisplay.ListenToTrail(this);
                        }
                        infoButton.SetActive(true);
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// The leaf test uses the data nodes, not the child displays.
    /// </summary>
    bool IsEndModule()
    {
        return data.firstChild == null && data.secondChild == null;//end modules have no children
    }
}
