// Stand-in for the Unity engine's uGUI (renders nothing): RectTransform, Font, Text, ScrollRect, Dropdown.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum VerticalWrapMode { Overflow = 1 }

	public class Font : Object { }

	public class RectTransform : Component
	{
		public Vector2 anchoredPosition { get; set; }
		public Vector2 sizeDelta { get; set; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Graphic
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; } = 14;
		public Font font { get; set; }
		public VerticalWrapMode verticalOverflow { get; set; }
		public RectTransform rectTransform { get { return GetComponent<RectTransform>() ?? gameObject.AddComponent<RectTransform>(); } }
	}

	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content;
	}

	public class Dropdown : MonoBehaviour
	{
		public class OptionData
		{
			public string text { get; set; }
			/// <summary>
			/// The image is dropped in this stub, where Unity's OptionData keeps it.
			/// </summary>
			public OptionData(string text, Sprite image) { this.text = text; }
		}

		public List<OptionData> options { get; set; } = new List<OptionData>();
		public int value { get; set; }

		public void AddOptions(List<OptionData> newOptions) { options.AddRange(newOptions); }
	}
}
