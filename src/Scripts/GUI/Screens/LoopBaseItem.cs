using UnityEngine;

// An item of a LoopScrollViewManager; shows the data entry it is given.
public class LoopBaseItem : MonoBehaviour
{
    public virtual void UpdateData(object updateData)
    {
    }
}
