/*
 * Stores a navigation request (destination screen, quest action, quest item ids) together with a
 * cursor over an array of screen graph nodes. SetScreenChains installs the array and resets the
 * cursor to 0. MoveToNextChain advances the cursor and DropOnFirstChain rewinds it.
 * CurrentPathNode and NextPathNode read the node at the cursor and the one after it, returning
 * null when no array is set.
 */
using Common.Enums;

using UnityEngine;

public class NavigationData
{
    public MMAScreen_Type screenDestinationType;
    public QuestAction navAction;
    public short[] questItems;

    // Screen chains
    private ScreenGraphNode[] CurrentScreenChains;
    private int currentNavScreenChainIndex;
    public NavigationData(MMAScreen_Type screenDestinationType, QuestAction navAction, short[] questItems)
    {
        this.screenDestinationType = screenDestinationType;
        this.navAction = navAction;
        this.questItems = questItems;
    }

    public ScreenGraphNode CurrentPathNode
    {
        get
        {
            if (CurrentScreenChains == null)
            {
                return null;
            }
            // MoveToNextChain has no upper bound, so the cursor can pass the end; with 3 nodes and
            // index 3 this returns null instead of throwing.
            if (currentNavScreenChainIndex >= CurrentScreenChains.Length)
            {
                return null;
            }
            return CurrentScreenChains[currentNavScreenChainIndex];
        }
    }

    public ScreenGraphNode NextPathNode
    {
        get
        {
            if (CurrentScreenChains == null)
            {
                return null;
            }
            if ((currentNavScreenChainIndex + 1) >= CurrentScreenChains.Length)
            {
                return null;
            }
            return CurrentScreenChains[currentNavScreenChainIndex + 1];
        }
    }

    public void MoveToNextChain()
    {
        currentNavScreenChainIndex++;
    }

    public void DropOnFirstChain()
    {
        currentNavScreenChainIndex = 0;
    }

    public void SetScreenChains(ScreenGraphNode[] newChains)
    {
        CurrentScreenChains = newChains;
        currentNavScreenChainIndex = 0;
    }
}
