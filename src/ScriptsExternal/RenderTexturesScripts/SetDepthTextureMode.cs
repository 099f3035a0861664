/*
 * Makes each camera that renders this object produce the depth texture type set in mode, both in
 * the editor and in play.
 */
using UnityEngine;

namespace TORBEBEX
{
    [ExecuteInEditMode]
    public class SetDepthTextureMode : MonoBehaviour
    {
        public DepthTextureMode mode = DepthTextureMode.Depth;

        /// <summary>
        /// An empty Start gives the component an enable checkbox in the Inspector, which the
        /// enabled check below depends on.
        /// </summary>
        public void Start()
        {

        }

        public void OnWillRenderObject()
        {
            if (!enabled)
                return;

            Camera cam = Camera.current;

            if (!cam)
                return;

            cam.depthTextureMode = mode;
        }
    }
}   
