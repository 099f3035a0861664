/*
 * Directed edge of the screen graph: holds a target node and an integer condition id, fixed at
 * construction except that AddTargetNode can replace the target.
 */
using Common.Enums;


using UnityEngine;

public class ScreenGraphBranch
{
    public ScreenGraphBranch(ScreenGraphNode targetNode, int conditionTargetID)
    {
        this.targetNode = targetNode;
        this.conditionTargetID = conditionTargetID;
    }
    public int conditionTargetID
    {
        get;
        private set;
    }
    public ScreenGraphNode targetNode
    {
        get;
        private set;
    }
    public void AddTargetNode(ScreenGraphNode targetNode)
    {
        this.targetNode = targetNode;
    }
}
