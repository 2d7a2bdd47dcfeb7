/*
 * Loops a highlight on the start button: the texture offset slides from 0.2 to -0.8 at 1.2 per
 * second, about 0.83 seconds, followed by an event with Time 3. Update restarts the sequence
 * whenever it is no longer enabled, and a click calls the menu's Load.
 */
using UnityEngine;

public class StartButton : MonoBehaviour {
	Sequence seq;

	CtrlMenu ctrlMenu;

	// Use this for initialization
	void Start () {
		ctrlMenu = GameObject.Find ("CtrlMenu").GetComponent<CtrlMenu> ();
		SetSeq ();
		seq.Start ();
	}
	
	// Update is called once per frame
	void Update () {
		if (!seq.enable) {
			seq.Start ();
		}

		seq.Update ();
	}

	void OnMouseDown() {
		ctrlMenu.Load ();
	}

	void SetSeq() {
		seq = new Sequence ();
		// Both delegates share this variable through the closure, so Enter resets it on every
		// loop.
		float off = 0.2f;
		seq.Add (new SeqEvent () {
			Enter = delegate () {
				off = 0.2f;
				renderer.material.mainTextureOffset = new Vector2 (off, 0f);
			},
			Loop = delegate () {
				off -= Time.deltaTime * 1.2f;
				renderer.material.mainTextureOffset = new Vector2 (off, 0f);
				if (off < -0.8f) {
					off = 0.2f;
					renderer.material.mainTextureOffset = new Vector2 (off, 0f);
					seq.Exit ();
				}
			}
		});
		seq.Add (new SeqEvent () {
			Time = 3f
		});
	}
}
