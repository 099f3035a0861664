// Stand-in for Unity's Standard Assets (utility scripts): AutoMoveAndRotate, which moves nothing here.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// Empty; the Standard Assets script moves and rotates its object every frame.
    /// </summary>
    public class AutoMoveAndRotate : MonoBehaviour
    {
    }
}
