/*
 * Unity component with two methods marked ExposeMethodInEditor and a PreDeleteData method; all
 * three bodies are empty.
 */
using ObjectExecuter;
using UnityEngine;

public class FightBuilder : MonoBehaviour
{
	[ExposeMethodInEditor]
	public void ClearAllReference(){ }	

	[ExposeMethodInEditor]
	public void GetAllReference() { }

	public void PreDeleteData() {}
}
