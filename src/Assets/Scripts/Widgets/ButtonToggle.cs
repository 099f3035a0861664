using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Button that cycles through "any" (null) and the given keys; the callback returns the caption of the selected key.
public class ButtonToggle : MonoBehaviour
{
	[SerializeField]
	private UILabel label;

	private List<byte?> values = new List<byte?>();
	private int currentIndex;
	private Func<byte?, bool, string> onToggle;

	// Returns the key selected at start
	public byte? Init(IEnumerable<byte> keys, Func<byte?, bool, string> onToggle, bool startFromFirstKey = false)
	{
		this.onToggle = onToggle;
		values.Clear();
		values.Add(null);
		values.AddRange(keys.Select(k => (byte?)k));

		currentIndex = startFromFirstKey && values.Count > 1 ? 1 : 0;
		label.text = onToggle(values[currentIndex], false);
		return values[currentIndex];
	}

	void OnClick()
	{
		if (onToggle == null)
			return;

		currentIndex = (currentIndex + 1) % values.Count;
		label.text = onToggle(values[currentIndex], true);
	}
}
