/*
 * Draws the top bar through IMGUI on each OnGUI call: a full-screen area with a half-transparent
 * background row holding one button that sends GoMenu. ExecuteInEditMode makes it draw in the
 * editor as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class HUD : MonoBehaviour
{
	public GUIStyle styleBackBtn;
	public GUIStyle styleBtn;
	public GUIStyle styleBack;
	
	void Start ()
	{
	}
	
	void Update ()
	{
	}
	
	void OnGUI ()
	{
		dispHUD ();
	}
	
	void dispHUD ()
	{
		GUILayout.BeginArea (new Rect (0f, 0f, Screen.width, Screen.height));

		// The half alpha tints the row background; it is restored before the button so the button
		// is drawn fully opaque.
		GUI.color = new Color (1f, 1f, 1f, 0.5f);
		GUILayout.BeginHorizontal (styleBack);
		GUI.color = new Color (1f, 1f, 1f, 1f);
		if (GUILayout.Button (string.Empty, styleBackBtn)) {
			Message.Send (Message.EMsg.GoMenu);
		}
		// The flexible spaces push the button to the left and the row to the top of the screen.
		GUILayout.FlexibleSpace ();
		GUILayout.EndHorizontal ();
		GUILayout.FlexibleSpace ();


		GUILayout.EndArea ();
		
	}
}
