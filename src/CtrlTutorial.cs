/*
 * Runs a scripted tutorial that moves the pen by itself. Start finds the scene objects, zeroes
 * Values.fishCnt and builds a chain of timed steps. It then places the pen, turns play on, shows
 * an ad through Objs.admob and starts the chain. Each frame Update handles queued messages, ends
 * an expired magnet and advances the sequence. The steps steer the pen toward the fish and the
 * jumper, wiggle a finger sprite and move the text label. The last step stops play and sends
 * GoMenu, which Dispatch answers by loading the Menu scene.
 */
using UnityEngine;

public class CtrlTutorial : MonoBehaviour
{
	Pen pen;
	GameObject finger;
	GameObject fish;
	GameObject jumper;
	TextMesh text;

	/// <summary>
	/// Seconds since Jump armed a magnet, and how long it lasts; Update ends the magnet once the
	/// first passes the second.
	/// </summary>
	float timeMagnet;
	float maxMagnet;

	Sequence seq;

	void Start ()
	{
		pen = Objs.pen.Instance;
		finger = GameObject.Find ("Finger");
		fish = GameObject.Find ("First/FishRed");
		jumper = GameObject.Find ("Jumper");
		text = GameObject.Find ("Text").GetComponent <TextMesh> ();
		Values.fishCnt = 0;
		// The sequence is built before seq.Start at the end of Start; penOrg is only read at the
		// end of the first step, after MoveToRespornPoint has placed the pen.
		SetSeq ();
		MoveToRespornPoint ();
		StartPlaying ();

		Objs.admob.Instance.Show ();
		seq.Start ();
	}

	void Update ()
	{
		// Handles every queued message before the magnet check and the sequence step, so a Jump
		// sent this frame can arm the magnet at once.
		while (Message.Count > 0) {
			Dispatch ();
		}

		if (Values.magnetBlue || Values.magnetRed) {
			timeMagnet += Time.deltaTime;
			// The magnet ends by itself here: both flags clear, the pen leaves magnet mode and the
			// loop music that Jump started stops.
			if (timeMagnet > maxMagnet) {
				Values.magnetBlue = false;
				Values.magnetRed = false;
				pen.MagnetEnd ();
				Objs.bgm.Instance.Stop ();
			}
		}

		seq.Update ();
	}

	void Dispatch ()
	{
		switch (Message.Receive ()) {
		case Message.EMsg.GotFish:
			GetFish ();
			break;
		case Message.EMsg.GoMenu:
			GoToMenu ();
			break;
		case Message.EMsg.Jump:
			Jump ();
			break;
		case Message.EMsg.StartPlaying:
			StartPlaying ();
			break;
		}
	}

	void SetSeq ()
	{
		seq = new Sequence ();

		// time, penOrg and fingerOrg are captured locals shared by every step's callbacks; each
		// step that animates resets time in Enter.
		float time = 0f;
		Vector3 penOrg = Vector3.zero;
		Vector3 fingerOrg = Vector3.zero;
		seq.Add (new SeqEvent {
			Time = 2f,
			Enter = () => {
				text.renderer.enabled = false;
				finger.renderer.enabled = false;
			},
			Exit = () => {
				// The origins are taken when the first step leaves, and the wiggle steps and the
				// return step rely on them.
				penOrg = pen.transform.position;
				fingerOrg = finger.transform.position;
			}
		});

		seq.Add (new SeqEvent {
			Time = 3f,
			Enter = () => {
				time = 0f;
				finger.renderer.enabled = true;
			},

			Loop = () => {
				time += Time.deltaTime;
				// sin(time * 5) swings the finger by ±0.2 and the pen's target by ±0.3 along x, at
				// about 0.8 cycles per second.
				float s = Mathf.Sin (time * 5f);
				Vector3 fingerPos = fingerOrg;
				fingerPos.x += s * 0.2f;
				finger.transform.position = fingerPos;
				Vector3 penPos = penOrg;
				penPos.x += s * 0.3f;
				Vector3 penPosCur = pen.transform.position;
				// The pen closes 10% of the horizontal gap per call while its height stays put; a
				// gap of 1.0 becomes 0.9, then 0.81.
				Vector3 dltPos = penPos - penPosCur;
				dltPos.y = 0f;
				penPosCur += dltPos * 0.1f;
				pen.transform.position = penPosCur;
				}
		});
		
		seq.Add (new SeqEvent {
			Time = 3f,
			Enter = () => {
				time = 0f;
				finger.renderer.enabled = true;
			},
			
			Loop = () => {
				time += Time.deltaTime;
				float s = Mathf.Sin (time * 5f);
				Vector3 fingerPos = fingerOrg;
				// Same wiggle, but the finger moves in y and the pen's target moves in z.
				fingerPos.y += s * 0.2f;
				finger.transform.position = fingerPos;
				Vector3 penPos = penOrg;
				penPos.z += s * 0.3f;
				Vector3 penPosCur = pen.transform.position;
				Vector3 dltPos = penPos - penPosCur;
				dltPos.y = 0f;
				penPosCur += dltPos * 0.1f;
				pen.transform.position = penPosCur;
			}
		});
		
		seq.Add (new SeqEvent {
			Time = 1f,
			Enter = () => {
				text.renderer.enabled = true;
				text.text = "Fish";
				finger.renderer.enabled = false;
			},
			Loop = () => {
				// fish compares equal to null once destroyed, for example by Fish.OnCollisionEnter
				// when the pen touches it during play.
				if (fish != null) {
					Vector3 posFish = fish.transform.position;
					Vector3 posText = posFish;
					posText.y = 0.5f;
					text.transform.position = posText;
				}
			}
		});
		
		seq.Add (new SeqEvent {
			Time = 5f,
			Enter = () => {
				time = 0f;
				finger.renderer.enabled = false;
				text.renderer.enabled = true;
			},
			Loop = () => {
				if (fish != null) {
					Vector3 posFish = fish.transform.position;
					Vector3 posText = posFish;
					posText.y = 0.5f;
					text.transform.position = posText;
					Vector3 posPen = pen.transform.position;
					Vector3 vtPen2Fish = posFish - posPen;
					vtPen2Fish.y = 0f;
					// The pen drifts 2% of the horizontal gap toward the fish per call.
					pen.transform.position = posPen + vtPen2Fish * 0.02f;
				} else {
					// The fish is gone, so the pen is sent back and this step ends early.
					pen.Back ();
					seq.Exit ();
				}
			},
			Exit = () => {
				finger.renderer.enabled = false;
				text.renderer.enabled = false;
			}
		});

		seq.Add (new SeqEvent {
			Time = 1f,
			Enter = () => {
				text.renderer.enabled = true;
				text.text = "Jump";
				Vector3 jmPos = jumper.transform.position;
				jmPos.y = 0.5f;
				text.transform.position = jmPos;
			}
		});

		seq.Add (new SeqEvent {
			Time = 2f,
			Enter = () => {
				time = 0f;
				finger.renderer.enabled = false;
				text.renderer.enabled = true;
				text.text = "Jump";
			},
			Loop = () => {
				Vector3 posJumper = jumper.transform.position;
				// This step and the ones after it steer the pen at 2% per call toward points 1
				// unit before and after the jumper in z, and 2 units to its side.
				posJumper.z -= 1f;
				Vector3 posPen = pen.transform.position;
				Vector3 vtPen2Jumper = posJumper - posPen;
				vtPen2Jumper.y = 0f;
				pen.transform.position = posPen + vtPen2Jumper * 0.02f;
			}
		});

		seq.Add (new SeqEvent {
			Time = 3f,
			Enter = () => {
				time = 0f;
				finger.renderer.enabled = false;
				text.renderer.enabled = true;
			},
			Loop = () => {
				Vector3 posJumper = jumper.transform.position;
				posJumper.z += 1f;
				Vector3 posPen = pen.transform.position;
				Vector3 vtPen2Jumper = posJumper - posPen;
				vtPen2Jumper.y = 0f;
				pen.transform.position = posPen + vtPen2Jumper * 0.02f;
			},
			Exit = () => {
				text.renderer.enabled = false;
			}
		});

		seq.Add (new SeqEvent {
			Time = 2f,
			Enter = () => {
				time = 0f;
				finger.renderer.enabled = false;
				text.renderer.enabled = false;
				pen.Back ();
			},
			Loop = () => {
				Vector3 posJumper = jumper.transform.position;
				posJumper.x += 2f;
				Vector3 posPen = pen.transform.position;
				Vector3 vtPen2Jumper = posJumper - posPen;
				vtPen2Jumper.y = 0f;
				pen.transform.position = posPen + vtPen2Jumper * 0.02f;
			}
		});

		seq.Add (new SeqEvent {
			Time = 2f,
			Enter = () => {
				time = 0f;
				finger.renderer.enabled = false;
				text.renderer.enabled = false;
				pen.Back ();
			},
			Loop = () => {
				Vector3 posJumper = jumper.transform.position;
				posJumper.z -= 1f;
				Vector3 posPen = pen.transform.position;
				Vector3 vtPen2Jumper = posJumper - posPen;
				vtPen2Jumper.y = 0f;
				pen.transform.position = posPen + vtPen2Jumper * 0.02f;
			}
		});

		seq.Add (new SeqEvent {
			Time = 3f,
			Enter = () => {
				time = 0f;
				finger.renderer.enabled = true;
			},
			
			Loop = () => {
				time += Time.deltaTime;
				Vector3 fingerPos = fingerOrg;
				fingerPos.x += Mathf.Sin (time * 5f) * 0.2f;
				fingerPos.y += Mathf.Cos (time * 5f) * 0.2f;
				finger.transform.position = fingerPos;

				// Adds 8 spin per call while spin is under 800, which is past the ±500 that Jump
				// needs to arm a magnet.
				if (pen.GetSpin () < 800f) {
					pen.AddSpin (8f);
				}
			}
		});

		seq.Add (new SeqEvent {
			Time = 5f,
			Enter = () => {
				time = 0f;
				finger.renderer.enabled = false;
				text.renderer.enabled = false;
			},
			Loop = () => {
				Vector3 posJumper = jumper.transform.position;
				posJumper.z += 1f;
				Vector3 posPen = pen.transform.position;
				Vector3 vtPen2Jumper = posJumper - posPen;
				vtPen2Jumper.y = 0f;
				pen.transform.position = posPen + vtPen2Jumper * 0.02f;
			}
		});

		seq.Add (new SeqEvent {
			Time = 2f,
			Enter = () => {
				time = 0f;
				finger.renderer.enabled = false;
				text.renderer.enabled = false;
				pen.Back ();
				// Ends any magnet mode and music left over from the earlier jumps before the pen
				// heads back to penOrg.
				pen.MagnetEnd ();
				Objs.bgm.Instance.Stop ();
			},
			
			Loop = () => {
				Vector3 posPen = pen.transform.position;
				Vector3 vtPen2Orgpos = penOrg - posPen;
				vtPen2Orgpos.y = 0f;
				pen.transform.position = posPen + vtPen2Orgpos * 0.02f;
			}
		});

		seq.Add (new SeqEvent {
			Time = 3f,
			Enter = () => {
				finger.renderer.enabled = false;
				// Final step: play stops and the caption is placed above the pen.
				StopPlaying ();
				pen.Back ();
				time = 0f;
				text.text = "No Fish, No Life";
				text.renderer.enabled = true;
				Vector3 vtPen = pen.transform.position;
				vtPen.y = 1f;
				text.transform.position = vtPen;
			},
			Exit = () => {
				// GoMenu goes through the message queue, and Dispatch answers it with GoToMenu.
				Objs.pen.Instance.Freeze ();
				Message.Send (Message.EMsg.GoMenu);
			}
		});
	}

	void StartPlaying ()
	{
		// Both StartPlaying and StopPlaying clear the magnet flags, so no magnet carries over
		// between play states.
		Values.playing = true;
		pen.StartPlaying ();
		Values.magnetBlue = false;
		Values.magnetRed = false;
	}

	void StopPlaying ()
	{
		Values.playing = false;
		pen.StopInput ();
		Values.magnetBlue = false;
		Values.magnetRed = false;
		pen.MagnetEnd ();
	}

	void GetFish ()
	{
		// Fish sends GotFish on contact even when play is off; the message is dropped here in that
		// case.
		if (!Values.playing)
			return;

		Values.fishCnt++;
		pen.Fish (Values.fishCnt);
	}

	void Jump ()
	{
		if (!Values.playing)
			return;

		pen.Jump ();

		// A magnet that is already active is not re-armed or extended by further jumps.
		if (Values.magnetBlue || Values.magnetRed)
			return;

		// The sign of the spin picks the colour: above 500 gives blue, below -500 gives red, and
		// anything between arms nothing.
		float spin = pen.GetSpin ();
		if (spin > 500f) {
			Values.magnetBlue = true;
		} else if (spin < -500f) {
			Values.magnetRed = true;
		}

		if (Values.magnetBlue || Values.magnetRed) {
			// The magnet lasts 3 s plus 0.01 s per unit of spin beyond 500; a spin of 800 gives 3
			// + 3 = 6 s.
			maxMagnet = 3f + (Mathf.Abs (spin) - 500f) * 0.01f;
			timeMagnet = 0f;
			pen.MagnetStart (Values.magnetBlue);
			Objs.bgm.Instance.Play (BGM.EClips.PercLoop);
		}
	}

	void GoToMenu ()
	{
		StopPlaying ();
		Objs.bgm.Instance.Stop ();
		// Play stops and the music halts before the Menu scene loads.
		Application.LoadLevel ("Menu");
	}

	void MoveToRespornPoint ()
	{
		// Fixed start point for the pen.
		pen.transform.position = new Vector3 (0f, 0.7f, -0.5f);
		pen.Reset (0f);
	}


}
