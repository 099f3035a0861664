/*
 * Component whose Start and Update methods are both empty.
 */
using UnityEngine;

public class HelpText : MonoBehaviour
{
	void Start ()
	{
	}
	
	void Update ()
	{
	}
}
