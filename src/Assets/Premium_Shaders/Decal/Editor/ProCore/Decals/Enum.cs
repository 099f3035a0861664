/*
 * Decal editor options: the view mode, and whether placement is fixed or random.
 */
using UnityEngine;

namespace ProCore.Decals
{	
	public enum DecalView { Organizational, Atlas }
	public enum Placement { Fixed, Random }
}
