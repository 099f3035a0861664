using System;
using System.Collections.Generic;
using Common.Enums;

// The content class that each help element prefab (GUI/Screens/Help/Components/HelpComponent_<type>) carries, since prefab data are
// not written; an image, a divider or an element of an unknown type carries only its widget, with nothing to fill.
public static class HelpComponents
{
	private static readonly Dictionary<HelpElementTypes, Type> ContentClasses = new Dictionary<HelpElementTypes, Type>
	{
		{ HelpElementTypes.header, typeof(HelpContent_Text_Header) }, { HelpElementTypes.text, typeof(HelpContent_Text) },
		{ HelpElementTypes.text_and_image, typeof(HelpContent_Text) }, { HelpElementTypes.collapsable_text, typeof(HelpContent_Collapsable_Text) },
		{ HelpElementTypes.text_with_header, typeof(HelpContent_Text_Header) }, { HelpElementTypes.text_with_button, typeof(HelpContent_Text_Button) }
	};

	public static Type Of(HelpElementTypes type)
	{
		Type contentClass;
		return ContentClasses.TryGetValue(type, out contentClass) ? contentClass : typeof(UIWidget);
	}
}
