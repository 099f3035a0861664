/*
 * Finds a path of screen nodes from the root screen to a target screen type by depth-first search.
 * The stack holds the nodes on the branch being explored, and a node is popped when its branches
 * fail. Once the target is found, a flag stops the search and the stack is returned reversed, so
 * the path runs from root to target.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Common.Enums;

using UnityEngine;

public class ScreenGraph
{
    public ScreenGraph(MMAScreen_Type rootScreen)
    {
        RootScreenNode = new ScreenGraphNode(rootScreen);
    }
    public ScreenGraphNode RootScreenNode
    {
        get;
        private set;
    }
    private bool searchComplete;
    private Stack<ScreenGraphNode> searchStack;
    public Stack<ScreenGraphNode> SearchStack
    {
        get
        {
            if (searchStack == null)
            {
                searchStack = new Stack<ScreenGraphNode>();
            }
            return searchStack;
        }
    }

    public IEnumerable<ScreenGraphNode> GetPathFromRootNode(MMAScreen_Type endScreen)
    {
        this.searchComplete = false;
        SearchStack.Clear();
        GetPathFromNode(RootScreenNode, endScreen);
        // Enumerating a stack goes from the top down, so Reverse puts the root first; if no node
        // matches, every push was popped and the result is empty.
        return SearchStack.Reverse();
    }

    private void GetPathFromNode(ScreenGraphNode searchNode, MMAScreen_Type endScreen)
    {
        // Once a match is found, the remaining sibling branches are skipped, so the found path
        // stays on the stack.
        if (searchComplete) return;
        if (searchNode != null) SearchStack.Push(searchNode);
        else return;

        if (searchNode.screenType == endScreen)
        {
            searchComplete = true; return;
        }

        foreach (var branch in searchNode.ScreenNavigateBranches)
        {
            GetPathFromNode(branch.targetNode, endScreen);
        }
        if (!searchComplete) SearchStack.Pop();
    }
}
