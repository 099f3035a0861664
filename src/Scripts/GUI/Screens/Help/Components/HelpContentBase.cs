/*
 * Base class for help components: its own Init loads the prefab named after the element's Action
 * and passes the element data to the component found on it, while subclasses override Init to fill
 * their labels.
 */
using UnityEngine;
using Common.Models.StorageModels.GridStorageItems;

public class HelpContentBase : MonoBehaviour
{
	public byte elementID { get; protected set; }

	public virtual void Init(byte componentID, HelpElementsGRSI elementData)
	{
		HelpContentBase element = NGUITools.AddChild(gameObject, (GameObject)Resources.Load("GUI/Screens/Help/Components/HelpComponent_" + elementData.Action)).GetComponent<HelpContentBase>();
		if (element != null)
		{
			element.Init(componentID, elementData);
		}
	}
}
