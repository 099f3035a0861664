/*
 * Converts a list of byte-keyed dictionaries into nested lists that Unity can serialize, and
 * converts them back. TestObjectsss holds one TestObject per dictionary, and each TestObject holds
 * one TestObjects id/value pair per key. GetCorrectCountableItem rebuilds the dictionaries from
 * those pairs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TestObjectsss
{
	[SerializeField]
	public List<TestObject> listOnObject = new List<TestObject>();

	public TestObjectsss() {}

	public TestObjectsss(List<Dictionary<byte, object>> CountableItems)
	{
		this.listOnObject.Clear();
		// A null input list gives an empty list rather than an error.
		if (CountableItems != null)
		{
			foreach (Dictionary<byte, object> item in CountableItems)
			{
				this.listOnObject.Add(new TestObject(item));
			}
		}
	}
	
	public List<Dictionary<byte, object>> GetCorrectCountableItem()
	{
		List<Dictionary<byte, object>> listOfCountableItemsOffline = new List<Dictionary<byte, object>>();
		if (this.listOnObject != null)
		{
			foreach (TestObject obj in this.listOnObject)
			{
				Dictionary<byte, object> countableItem = new Dictionary<byte, object>();
				foreach (TestObjects obj2 in obj.listOnObject)
				{
					// The indexer is used, so if two pairs share an id, the later value wins.
					countableItem[obj2.id] = obj2.objectT;
				}
				listOfCountableItemsOffline.Add(countableItem);
			}
		}
		return listOfCountableItemsOffline;
	}
}

[Serializable]
public class TestObject
{
	[SerializeField]
	public List<TestObjects> listOnObject = new List<TestObjects>();
	
	public TestObject() {}
	
	public TestObject(Dictionary<byte, object> Fight)
	{
		this.listOnObject.Clear();
		
		foreach (KeyValuePair<byte, object> item in Fight)
		{
			this.listOnObject.Add(new TestObjects(item.Key, item.Value));
		}
	}
	
	public Dictionary<byte, object> GetCorrectFight()
	{
		// This needs at least one pair, and the first pair's value must be a dictionary. Otherwise
		// it throws.
		return (Dictionary<byte, object>)this.listOnObject[0].objectT;
	}
	
	public IEnumerable<Dictionary<byte, object>> GetCorrectCountableItem()
	{
		// This needs a second pair whose value can be cast to a sequence of dictionaries.
		// Otherwise it throws.
		return (IEnumerable<Dictionary<byte, object>>)this.listOnObject[1].objectT;
	}
}

[Serializable]
public class TestObjects
{
	[SerializeField]
	public byte id;
	
	[SerializeField]
	public object objectT;
	
	public TestObjects(byte _id, object _object)
	{
		this.id = _id;
		this.objectT = _object;
	}
}
