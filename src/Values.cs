/*
 * Static values shared across scenes; only ClearedStage is saved, in PlayerPrefs.
 */
using UnityEngine;

public class Values : MonoBehaviour {

	static public bool playing = false;
	
	static public int CurStage {
		// Scene index 2 is stage 0.
		get { return Application.loadedLevel - 2; }
	}
	
	static public int ClearedStage {
		get { 
			return PlayerPrefs.GetInt("ClearedStage",0);
		}
		set {
			PlayerPrefs.SetInt("ClearedStage",value);
		}		
	}
	
	public const int fishOk = 50;
	static public bool IsStageCleared {
		// Cleared at 50 or more fish.
		get { return fishCnt>=fishOk; }
	}
	
	static public bool magnetBlue;
	static public bool magnetRed;
	
	static public int fishCnt;
	
	static public float camAngle;
}
