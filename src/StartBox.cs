/*
 * Pulses its material alpha between 0.1 and 0.3, or faster between 0 and 0.5 while flashing.
 * EndFlash fixes the alpha at 0.5 and stops Update from changing it again.
 */
using UnityEngine;

public class StartBox : MonoBehaviour {
	bool flashing;
	bool freezed;
	float time;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (freezed) {
			return;
		}
		time += Time.deltaTime;
		Color c = renderer.material.color;

		if (flashing) {
			c.a = Mathf.Sin(time * 15f) * 0.25f + 0.25f;
			renderer.material.color = c;
		} else {
			c.a = Mathf.Sin(time * 7f) * 0.1f + 0.20f;
			renderer.material.color = c;
		}
	}

	public void StartFlash() {
		flashing = true;
	}

	public void EndFlash() {
		Color c = renderer.material.color;
		c.a = 0.5f;
		renderer.material.color = c;
		flashing = false;
		freezed = true;
	}
}
