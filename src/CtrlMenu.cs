/*
 * Runs the stage-select menu. It unlocks buttons up to one past the last cleared stage and
 * highlights a ring for the chosen stage; Load then plays feedback and starts a sequence whose
 * exit loads that stage's scene.
 */
using UnityEngine;

public class CtrlMenu : MonoBehaviour {
	SEGUI seGUI;

	SelButton[] selbtns;
	SelRing[] selrings;

	StartBox startbox;

	int curSelected = -1;

	bool enable = true;

	Sequence seq;

	// Use this for initialization
	void Start () {
		seGUI = GameObject.Find ("SEGUI").GetComponent<SEGUI>();

		selbtns = GetComponentsInChildren<SelButton> ();
		selrings = GetComponentsInChildren<SelRing> ();

		for (int i = 0; i < selbtns.Length; ++i) {
			selbtns[i].stage = i;
			// With ClearedStage 2, buttons 0 to 3 are enabled.
			selbtns[i].enable = i <= Values.ClearedStage + 1;
		}

		startbox = GetComponentInChildren<StartBox> ();

		SetSeq ();

		int last = Values.ClearedStage + 1;
		// Clamps to the last button once every stage is cleared.
		if (last >= selbtns.Length) last = selbtns.Length - 1;
		Select (last);

		// load objects
		Objs.pen.PreLoad ();
		Objs.se.PreLoad ();
		Objs.bgm.PreLoad ();

		Objs.admob.PreLoad ();
		Objs.admob.Instance.Hide ();
	}
	
	// Update is called once per frame
	void Update () {
		seq.Update ();

		while (Message.Count > 0) {
			Dispatch ();
		}
	}

	void Dispatch() {
		Message.EMsg msg = Message.Receive ();
		switch (msg) {
		case Message.EMsg.GoMenu:
			Application.Quit ();
			break;
		default:
			break;
		}
	}

	public void Select(int n) {
		if (curSelected == n) return;
		if (!enable) return;
		for (int i = 0; i < selrings.Length; ++i) {
			selrings[i].selected = false;
		}
		selrings [n].selected = true;
		// Skips the select sound on the first selection made from Start, while curSelected is
		// still -1.
		if (curSelected >= 0) {
			seGUI.Play (SEGUI.EClips.Select);
		}
		curSelected = n;
	}

	public void Load() {
		enable = false;
		seGUI.Play (SEGUI.EClips.BtnClick);
		seGUI.Stop (SEGUI.EClips.BgmMenu);
		startbox.StartFlash();
		seq.Start ();
	}

	void SetSeq() {
		seq = new Sequence ();
		seq.Add (new SeqEvent () {
			Time = 0.5f,
			Exit = delegate() {
				startbox.EndFlash ();
				// The scene index is 2 plus the selection, so stage 0 loads scene 2.
				Application.LoadLevel (2 + curSelected);
			}
		});
	}
}
