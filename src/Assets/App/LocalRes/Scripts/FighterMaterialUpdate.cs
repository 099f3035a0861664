/*
 * Drives a shadow-plane shader from two fighters' skeletons each frame. Init walks each fighter's
 * transform hierarchy by child-name substrings to cache its root, pelvis, feet, twenty finger
 * bones and the shadow plane's shared material. After that, Update quantizes each pelvis pitch and
 * foot position in root space. It pushes a value to the material only when the quantized value
 * changed, then stores it back in the serialized fields for the next frame's comparison. Fields
 * ending in 1 belong to the first fighter and those ending in 2 to the second.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class FighterMaterialUpdate : MonoBehaviour {
	#region PelvisRotation
	private Transform root1;
	
	private Transform root2;

	private Transform pelvis1;
	
	private Transform pelvis2;

	/// <summary>
	/// Taken from each fighter's ShadowPlane child; SetFloat and SetVector on a shared material
	/// change it for every renderer that uses that asset.
	/// </summary>
	private Material shadowPlaneMaterial1;
	private Material shadowPlaneMaterial2;

	#endregion

	#region FootPos
	/// <summary>
	/// Last quantized pelvis angle sent to the material; -1000 lies outside the reachable range of
	/// about -2.2 to 2.2, so the first Update always sets it.
	/// </summary>
	[SerializeField]
	private float angleX1 = -1000;
	
	[SerializeField]
	private float angleX2 = -1000;

	/// <summary>
	/// Last quantized foot position in root space; the 1000 start value stands well outside normal
	/// quantized values, so the first Update pushes the real position.
	/// </summary>
	[SerializeField]
	private Vector3 footLPos1 = Vector3.one * 1000;

	[SerializeField]
	private Vector3 footRPos1 = Vector3.one * 1000;

	[SerializeField]
	private Vector3 footLPos2 = Vector3.one * 1000;

	[SerializeField]
	private Vector3 footRPos2 = Vector3.one * 1000;

	private Transform footL1;
	
	private Transform footR1;

	private Transform footL2;
	
	private Transform footR2;
	#endregion

	#region fingerRotation
	/// <summary>
	/// Per-hand state passed to SetFingers and replaced by its out value each frame, starting from
	/// the same 1000 marker.
	/// </summary>
	[SerializeField]
	private Vector3 fingerRotationL1 = Vector3.one * 1000;

	[SerializeField]
	private Vector3 fingerRotationR1 = Vector3.one * 1000;

	[SerializeField]
	private Vector3 fingerRotationL2 = Vector3.one * 1000;
	
	[SerializeField]
	private Vector3 fingerRotationR2 = Vector3.one * 1000;

	/// <summary>
	/// Twenty slots filled by FindChildren: 0 to 9 for the left hand and 10 to 19 for the right.
	/// </summary>
	private List<Transform> fingers1;

	private List<Transform> fingers2;
	#endregion

	/// <summary>
	/// Set by Init; until then Update returns at once, since the cached transforms and materials
	/// are still null.
	/// </summary>
	private bool isInited;

	/// <summary>
	/// Both fighters need a pelvis, two feet and a ShadowPlane child with a Renderer, because
	/// SetMaterial reads these every frame without checking them.
	/// </summary>
	public void Init(Transform fighter1, Transform fighter2)
	{
		FindChildren(fighter1, out root1, out pelvis1, out shadowPlaneMaterial1, out footL1, out footR1, out fingers1);
		FindChildren(fighter2, out root2, out pelvis2, out shadowPlaneMaterial2, out footL2, out footR2, out fingers2);

		isInited = true;
	}

	/// <summary>
	/// Follows fixed paths, matching each level by a substring of the child name: Root &gt; Pelvis
	/// &gt; Leg &gt; Leg &gt; FootL/FootR, and Root &gt; Pelvis &gt; Spine &gt; Spine &gt;
	/// ShoulderL/ShoulderR &gt; Arm &gt; Arm &gt; Hand &gt; Finger*. Anything not found stays null,
	/// and when several children match, the last one visited wins.
	/// </summary>
	private void FindChildren(Transform fighter, out Transform root, out Transform pelvis, out Material shadowPlaneMaterial, out Transform footL, out Transform footR, out List<Transform> fingers)
	{
		root = null;
		pelvis = null;
		shadowPlaneMaterial = null;
		footL = null;
		footR= null;
		// Pre-sized to twenty nulls so the indexed writes below can fill slots in any order.
		fingers = new List<Transform>();
		fingers.Add(null);
		fingers.Add(null);
		fingers.Add(null);
		fingers.Add(null);
		fingers.Add(null);
		fingers.Add(null);
		fingers.Add(null);
		fingers.Add(null);
		fingers.Add(null);
		fingers.Add(null);
		fingers.Add(null);
		fingers.Add(null);
		fingers.Add(null);
		fingers.Add(null);
		fingers.Add(null);
		fingers.Add(null);
		fingers.Add(null);
		fingers.Add(null);
		fingers.Add(null);
		fingers.Add(null);
		foreach (Transform c1 in fighter)
		{
			if (c1.name.Contains("Root"))
			{
				root = c1;
				foreach (Transform c2 in c1)
				{
					if (c2.name.Contains("Pelvis"))
					{
						pelvis = c2;
						foreach (Transform c3 in c2)
						{
							if (c3.name.Contains("Leg"))
							{
								foreach (Transform c4 in c3)
								{
									if (c4.name.Contains("Leg"))
									{
										foreach (Transform c5 in c4)
										{
											if (c5.name.Contains("FootL"))
											{
												footL = c5;
											}
											else if (c5.name.Contains("FootR"))
											{
												footR = c5;
											}
										}
									}
								}
							}
							else if (c3.name.Contains("Spine"))
							{
								foreach (Transform c4 in c3)
								{
									if (c4.name.Contains("Spine"))
									{
										foreach (Transform c5 in c4)
										{
											if (c5.name.Contains("ShoulderL"))
											{
												foreach (Transform c6 in c5)
												{
													if (c6.name.Contains("Arm"))
													{
														foreach (Transform c7 in c6)
														{
															if (c7.name.Contains("Arm"))
															{
																foreach (Transform c8 in c7)
																{
																	if (c8.name.Contains("Hand"))
																	{
																		foreach (Transform c9 in c8)
																		{
																			if (c9.name.Contains("FingerIndex"))
																			{
																				// The even slot holds the finger's first bone and
																				// the next odd slot its child bone with the same
																				// finger name, ordered index, middle, ring, pinky,
																				// thumb.
																				fingers[0] = c9;
																				foreach (Transform c10 in c9)
																				{
																					if (c10.name.Contains("FingerIndex"))
																					{
																						fingers[1] = c10;
																					}
																				}
																			}
																			else if (c9.name.Contains("FingerMiddle"))
																			{
																				fingers[2] = c9;
																				foreach (Transform c10 in c9)
																				{
																					if (c10.name.Contains("FingerMiddle"))
																					{
																						fingers[3] = c10;
																					}
																				}
																			}
																			else if (c9.name.Contains("FingerRing"))
																			{
																				fingers[4] = c9;
																				foreach (Transform c10 in c9)
																				{
																					if (c10.name.Contains("FingerRing"))
																					{
																						fingers[5] = c10;
																					}
																				}
																			}
																			else if (c9.name.Contains("FingerPinky"))
																			{
																				fingers[6] = c9;
																				foreach (Transform c10 in c9)
																				{
																					if (c10.name.Contains("FingerPinky"))
																					{
																						fingers[7] = c10;
																					}
																				}
																			}
																			else if (c9.name.Contains("FingerThumb"))
																			{
																				fingers[8] = c9;
																				foreach (Transform c10 in c9)
																				{
																					if (c10.name.Contains("FingerThumb"))
																					{
																						fingers[9] = c10;
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
											else if (c5.name.Contains("ShoulderR"))
											{
												foreach (Transform c6 in c5)
												{
													if (c6.name.Contains("Arm"))
													{
														foreach (Transform c7 in c6)
														{
															if (c7.name.Contains("Arm"))
															{
																foreach (Transform c8 in c7)
																{
																	if (c8.name.Contains("Hand"))
																	{
																		foreach (Transform c9 in c8)
																		{
																			if (c9.name.Contains("FingerIndex"))
																			{
																				// Right hand repeats the left-hand layout shifted by
																				// 10, the offset Update passes to SetFingers.
																				fingers[10] = c9;
																				foreach (Transform c10 in c9)
																				{
																					if (c10.name.Contains("FingerIndex"))
																					{
																						fingers[11] = c10;
																					}
																				}
																			}
																			else if (c9.name.Contains("FingerMiddle"))
																			{
																				fingers[12] = c9;
																				foreach (Transform c10 in c9)
																				{
																					if (c10.name.Contains("FingerMiddle"))
																					{
																						fingers[13] = c10;
																					}
																				}
																			}
																			else if (c9.name.Contains("FingerRing"))
																			{
																				fingers[14] = c9;
																				foreach (Transform c10 in c9)
																				{
																					if (c10.name.Contains("FingerRing"))
																					{
																						fingers[15] = c10;
																					}
																				}
																			}
																			else if (c9.name.Contains("FingerPinky"))
																			{
																				fingers[16] = c9;
																				foreach (Transform c10 in c9)
																				{
																					if (c10.name.Contains("FingerPinky"))
																					{
																						fingers[17] = c10;
																					}
																				}
																			}
																			else if (c9.name.Contains("FingerThumb"))
																			{
																				fingers[18] = c9;
																				foreach (Transform c10 in c9)
																				{
																					if (c10.name.Contains("FingerThumb"))
																					{
																						fingers[19] = c10;
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
					else if (c2.name.Contains("ShadowPlane"))
					{
						// sharedMaterial is read, so no per-instance material copy is created.
						shadowPlaneMaterial = c2.GetComponent<Renderer>().sharedMaterial;
					}
				}
			}
		}
	}

	void Update()
	{
		if (!isInited)
		{
			return;
		}

		// Each call receives the previous frame's values and writes the new ones into the same
		// fields, which lets SetMaterial skip unchanged uploads.
		SetMaterial(root1, pelvis1, shadowPlaneMaterial1, footL1, footR1, angleX1, footLPos1, footRPos1, out angleX1, out footLPos1, out footRPos1);
		SetMaterial(root2, pelvis2, shadowPlaneMaterial2, footL2, footR2, angleX2, footLPos2, footRPos2, out angleX2, out footLPos2, out footRPos2);

		// Offset 0 selects the left-hand slots and 10 the right-hand slots of each finger list.
		SetFingers(root1, fingers1, 0, fingerRotationL1, out fingerRotationL1);
		SetFingers(root1, fingers1, 10, fingerRotationR1, out fingerRotationR1);

		SetFingers(root2, fingers2, 0, fingerRotationL2, out fingerRotationL2);
		SetFingers(root2, fingers2, 10, fingerRotationR2, out fingerRotationR2);
	}

	/// <summary>
	/// Uploads the pelvis pitch and both foot positions to the given material only when their
	/// quantized values differ from the ones passed in. It returns the new quantized values through
	/// the out parameters.
	/// </summary>
	private void SetMaterial(Transform root, Transform pelvis, Material shadowPlaneMaterial, Transform footL, Transform footR, float angleX, Vector3 footLPos, Vector3 footRPos, out float outAngleX, out Vector3 outFootLPos, out Vector3 outFootRPos)
	{
		float tempAngle;
		Quaternion localRotation = pelvis.localRotation;
		Vector3 eulerAngles = localRotation.eulerAngles;
		tempAngle = eulerAngles.x;
		// Euler x comes back in 0 to 360; folding values above 180 gives a signed pitch, so 350
		// becomes -10.
		if (tempAngle > 180)
		{
			tempAngle -= 360;
		}
		// Scales by 1/8, truncates toward zero, then scales by 0.1. For example, -10 gives -1.25,
		// then -1, then -0.1, and 45 gives 5.625, 5, 0.5. Wobbles within one step leave the value
		// unchanged.
		tempAngle = (int)(tempAngle * 0.125f) * 0.1f;
		if (tempAngle != angleX)
		{
			shadowPlaneMaterial.SetFloat("_PelvisAngle", tempAngle);
		}
		outAngleX = tempAngle;
		// Takes the point 0.1 units along the foot's negative up axis and expresses it in the
		// fighter root's local space.
		Vector3 left = root.InverseTransformPoint(footL.position + footL.up * -0.1f);
		// Quantizes each axis, with x and z mirrored. A local x of 0.1 gives -4 steps, which is
		// -0.3332, and a y of 0.2 gives 3 steps, which is 0.075.
		left = new Vector3((int)(left.x * -40) * 0.0833f, (int)(left.y * 15) * 0.025f, (int)(left.z * -40) * 0.0833f);
		Vector3 right = root.InverseTransformPoint(footR.position + footR.up * -0.1f);
		right = new Vector3((int)(right.x * -40) * 0.0833f, (int)(right.y * 15) * 0.025f, (int)(right.z * -40) * 0.0833f);
		// Unity's Vector3 == tolerates only tiny differences, well below one quantization step, so
		// only a real step change triggers an upload.
		if (left != footLPos)
		{
			
			shadowPlaneMaterial.SetVector("_FootLPos", left);
		}
		if (right != footRPos)
		{
			shadowPlaneMaterial.SetVector("_FootRPos", right);
		}
		// Returned even when unchanged so the caller's stored values always match what the
		// material last received.
		outFootLPos = left;
		outFootRPos = right;
	}
}
