/*
 * Runs a stage. Update drains the Message queue and sends each message to handlers that start and
 * stop play, count fish, trigger magnets, and handle falls and the goal. A fall or a dive stops
 * play and starts seqDwn, which hovers the camera and then respawns the pen at the current path
 * director. Magnet modes are timed here and switch the background music.
 */
using UnityEngine;

public class CtrlStage : MonoBehaviour {

	Pen pen;
	MCamera mCamera;
	GuiCamera guiCamera;
	Text3D text3D;
	PathCtrl pathCtrl;

	bool diving;
	bool downing;

	float timeMagnet;
	float maxMagnet;

	// move to down
	Sequence seqDwn;

	// Use this for initialization
	void Start () {
		pen = Objs.pen.Instance;
		mCamera = GameObject.Find ("Main Camera").GetComponent<MCamera> ();
		guiCamera = GameObject.Find ("GUI Camera").GetComponent<GuiCamera> ();
		text3D = GameObject.Find ("Text3D").GetComponent<Text3D> ();
		pathCtrl = GameObject.Find ("PathCtrl").GetComponent<PathCtrl> ();

		SetSequenceDown ();

		// Empties the message queue before this stage dispatches anything.
		Message.Clear ();

		MoveToRespornPoint ();

		Values.fishCnt = 0;
		text3D.SeqStart ();
	}

	void StartPlaying() {
		Values.playing = true;

		diving = false;
		downing = false;

		pen.StartPlaying ();

		Values.magnetBlue = false;
		Values.magnetRed = false;

		Objs.bgm.Instance.PlayDefault ();

		print ("playing");
	}

	void StopPlaying() {
		Values.playing = false;
		pen.StopInput ();

		Values.magnetBlue = false;
		Values.magnetRed = false;
		pen.MagnetEnd ();

		Objs.bgm.Instance.Stop ();
	}

	void Resporn() {

		MoveToRespornPoint ();

		StartPlaying ();
	}

	void MoveToRespornPoint() {
		// move to respornpoint
		Vector3 pos = pathCtrl.curDirector.transform.position;
		pos.y = 0.7f;
		pen.transform.position = pos;
		// Faces the pen and the camera along the director's vecToNext, using only its yaw.
		float to = Quaternion.LookRotation (pathCtrl.curDirector.vecToNext).eulerAngles.y + 0f;
		pen.Reset (to);
		mCamera.Reset (to);

		Objs.admob.Instance.Hide ();
	}

	void PenDiveStart() {
		// The guard keeps repeated dive messages from restarting the sequence; StartPlaying clears
		// the flag after respawn.
		if (diving) return;

		StopPlaying ();

		diving = true;
		pen.Dive ();
		seqDwn.Start ();

		Objs.admob.Instance.Show ();
	}

	void PenDownStart() {
		if (downing) return;
		// A fall is ignored while a dive is already running.
		if (diving) return;

		StopPlaying ();

		downing = true;
		pen.Down ();
		seqDwn.Start ();

		Objs.admob.Instance.Show ();
	}

	void Goal() {
		StopPlaying ();

		Objs.bgm.Instance.Stop ();

		guiCamera.StartSeqGoal ();
		pen.Goal ();

		Objs.admob.Instance.Show ();

		// Saves progress only when CurStage is higher than the recorded ClearedStage.
		if (Values.IsStageCleared) {
			int clearedStage = Values.ClearedStage;
			if (clearedStage < Values.CurStage) {
				clearedStage = Values.CurStage;
				Values.ClearedStage = clearedStage;
			}
		}
	}

	void GetFish() {
		if (!Values.playing) return;

		Values.fishCnt++;
		pen.Fish(Values.fishCnt);
	}

	void Jump() {
		if (!Values.playing) return;

		pen.Jump ();

		// No new magnet can start while one is active.
		if (Values.magnetBlue || Values.magnetRed)
			return;

		float spin = pen.GetSpin ();
		// A spin over 500 gives blue and one under -500 gives red; anything in between gives no
		// magnet.
		if (spin > 500f) {
			Values.magnetBlue = true;
		} else if (spin < -500f) {
			Values.magnetRed = true;
		}
		if (Values.magnetBlue || Values.magnetRed) {
			// The duration grows by 0.01 seconds per unit of spin past 500, so a spin of 800 gives
			// 3 + 3 = 6 seconds.
			maxMagnet = 3f + (Mathf.Abs(spin) - 500f) * 0.01f;
			timeMagnet = 0f;
			pen.MagnetStart (Values.magnetBlue);
			Objs.bgm.Instance.Play (BGM.EClips.PercLoop);
		}
	}

	/// <summary>
	/// Unlike Jump, this forces a magnet whatever the spin is, even if one is already running, with
	/// a fixed 5-second duration.
	/// </summary>
	void ForceMagnetRed() {
		Values.magnetBlue = false;
		Values.magnetRed = true;
		maxMagnet = 5f;
		timeMagnet = 0f;
		pen.MagnetStart (Values.magnetBlue);
		Objs.bgm.Instance.Play (BGM.EClips.PercLoop);
	}

	void ForceMagnetBlue() {
		Values.magnetBlue = true;
		Values.magnetRed = false;
		maxMagnet = 5f;
		timeMagnet = 0f;
		pen.MagnetStart (Values.magnetBlue);
		Objs.bgm.Instance.Play (BGM.EClips.PercLoop);
	}

	void GoToMenu() {
		StopPlaying ();
		Application.LoadLevel ("Menu");
	}

	// Update is called once per frame
	void Update () {
		while (Message.Count > 0) {
			Dispatch ();
		}

		if (downing || diving) {
			seqDwn.Update ();
		}

		if (Values.magnetBlue || Values.magnetRed) {
			timeMagnet += Time.deltaTime;
			// When the time runs out, both flags clear and the default music resumes.
			if (timeMagnet > maxMagnet) {
				Values.magnetBlue = false;
				Values.magnetRed = false;
				pen.MagnetEnd ();
				Objs.bgm.Instance.PlayDefault ();
			}
		}

		// 스크린 샷!
		if (Input.GetKeyDown (KeyCode.Q)) {
			Application.CaptureScreenshot("screenshot.png");
			print ("screen shot");
		}
	}

	void Dispatch() {
		Message.EMsg msg = Message.Receive ();
		switch (msg) {
		case Message.EMsg.GotFish:
			GetFish ();
			break;
		case Message.EMsg.Goal:
			Goal ();
			break;
		case Message.EMsg.GoMenu:
			GoToMenu ();
			break;
		case Message.EMsg.Jump:
			Jump ();
			break;
		case Message.EMsg.PenDown:
			PenDownStart ();
			break;
		case Message.EMsg.Dive:
			PenDiveStart ();
			break;
		case Message.EMsg.StartPlaying:
			StartPlaying ();
			break;
		case Message.EMsg.MagnetBlue:
			ForceMagnetBlue ();
			break;
		case Message.EMsg.MagnetRed:
			ForceMagnetRed ();
			break;
		default:
			break;
		}
	}

	void SetSequenceDown() {
		seqDwn = new Sequence ();

		Sequence s = seqDwn;
		// The first event only waits; the second starts the camera hover on entry and respawns the
		// pen on exit.
		s.Add (new SeqEvent () {
			Time = 1f,
		});
		s.Add (new SeqEvent () {
			Time = 2f,
			Enter = delegate() {
				mCamera.HoverStart();
			},
			Exit = delegate() {
				Resporn();
			}
		});
	}
}
