/*
 * Loads the Menu scene as soon as this object starts.
 */
using UnityEngine;

public class Loading : MonoBehaviour {
	void Start () {
		Application.LoadLevel ("Menu");
	}
}
