using System;
using I2.Loc;
using Object=UnityEngine.Object;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace I2.Loc
{
	public enum eTermType { Text, Font, Texture, AudioClip, GameObject, Sprite, Material, UIAtlas, UIFont, Object }
	public enum eTransTag_Input { Any, PC, Touch }
	public enum eTransTag_Plural { Any, Zero, One, Many }
	
	[Flags]
	public enum TranslationFlag : byte
	{
		AutoTranslated_Normal	= 1,
		AutoTranslated_Touch	= 2,
		AutoTranslated_All		= 255
	}
	
	public enum eSpreadsheetUpdateMode { None, Replace, Merge, AddNewTerms };

	[Flags]
	public enum eLanguageDataFlags {DISABLED=1, KEEP_LOADED=2, NOT_LOADED=4,  };

	public struct TranslationRequest
	{
		public string 	Term;
		public string 	Text;
		public string 	LanguageCode;
		public string[]	TargetLanguagesCode;
		public string[]	Results;
	}
}
