/*
 * Centres a text label horizontally by placing flexible space on both sides within a GUILayout
 * row.
 */
using UnityEngine;

public class InspectorUtils
{

	public static void DrawLabel (string text)
	{
		GUILayout.BeginHorizontal ();
		{
			GUILayout.FlexibleSpace ();
			GUILayout.Label (text);
			GUILayout.FlexibleSpace ();
		}

		GUILayout.EndHorizontal ();
	}
}
