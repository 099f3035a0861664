/*
 * Builds and walks a screen graph in which each node wraps one screen type and owns its outgoing
 * branches. AddLinkedScreenNode creates a child node unless that screen type is already linked.
 * GetNextNode follows a branch by target screen type.
 */
using System.Collections.Generic;

using Common.Enums;

using UnityEngine;
using Obravel.Logger;

public class ScreenGraphNode
{
    public ScreenGraphNode(MMAScreen_Type screenType)
    {
        this.screenType = screenType;
        ScreenNavigateBranches = new List<ScreenGraphBranch>();
    }
    public MMAScreen_Type screenType
    {
        get;
        private set;
    }
    public List<ScreenGraphBranch> ScreenNavigateBranches
    {
        get;
        private set;
    }
    public ScreenGraphNode GetNextNode(MMAScreen_Type sType)
    {
        // Find returns the first match, so if AddBranch linked two nodes of one screen type, only
        // the earlier one is reachable.
        ScreenGraphBranch nextBranch = ScreenNavigateBranches.Find(b => b.targetNode.screenType == sType);
        if (nextBranch != null)
        {
            return nextBranch.targetNode;
        }
        return null;
    }

    public bool AddLinkedScreenNodes(MMAScreen_Type[] screenTypes, int[] conditions)
    {
        if (screenTypes == null || conditions == null || screenTypes.Length != conditions.Length)
        {
            Log.e("[NavigationQuestsManager] Can't add linked node. Wrong screen types or conditions");
            return false;
        }
        bool success = true;
        // A refused entry does not stop the loop: for [A, B, A], A and B are linked, the second A
        // is refused, and the result is false.
        for (int i = 0; i < screenTypes.Length; i++)
        {
            if (AddLinkedScreenNode(screenTypes[i], conditions[i]) == null)
            {
                success = false;
            }
        }
        return success;
    }

    public ScreenGraphNode AddLinkedScreenNode(MMAScreen_Type screenType, int condition)
    {
        if (ScreenNavigateBranches.Find(b => b.targetNode.screenType == screenType) != null)
        {
            Log.e("[NavigationQuestsManager] Can't add the new node. The origin node contains the node with screenType");
            return null;
        }
        ScreenGraphNode newNode = new ScreenGraphNode(screenType);
        AddBranch(newNode, condition);
        return newNode;
    }

    public ScreenGraphBranch AddBranch(ScreenGraphNode targetNode, int condition)
    {
        ScreenGraphBranch branch = new ScreenGraphBranch(targetNode, condition);
        ScreenNavigateBranches.Add(branch);
        return branch;
    }
}
