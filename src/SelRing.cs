using UnityEngine;

public class SelRing : MonoBehaviour {
	public bool selected;
	float time;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		renderer.enabled = selected;
		time += Time.deltaTime;
		Color c = renderer.material.color;
		// Alpha pulses between 0.2 and 0.4, about once every 2.1 seconds.
		c.a = Mathf.Sin(time * 3f) * 0.1f + 0.3f;
		renderer.material.color = c;
	}
}
