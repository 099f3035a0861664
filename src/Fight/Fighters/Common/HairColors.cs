/*
 * Holds a fixed palette of ten hair colors, picked by the color ids stored in fighter appearance
 * data.
 */
using UnityEngine;

public static class HairColors 
{ 
    	private static Color[] colors = new Color[] 
    	{
		new Color32(19, 14, 12, 255), 
		new Color32(77, 30, 0, 255),
		new Color32(120, 32, 0, 255),
		new Color32(191, 130, 21, 255),
		new Color32(255, 255, 255, 255),
		new Color32(66, 52, 27, 255),
		new Color32(90, 52, 27, 255),
		new Color32(48, 49, 54, 255),
		new Color32(83, 34, 16, 255),
		new Color32(54, 46, 38, 255),
	};
	public static Color GetRandomColor()
	{
    		return colors[Random.Range(0, colors.Length)];
	}
	public static Color GetColor(int _index)
	{
		// Ids past the end fall back to the last color, so 12 returns colors[9]. CustomFighter
		// passes byte ids, so the index is never negative there.
		if(_index < colors.Length)
		{
    			return colors[_index];
		}
		else
		{
    			return colors[colors.Length-1];
		}
	}
	public static int GetAmount()
	{
    		return colors.Length;
	}
}
