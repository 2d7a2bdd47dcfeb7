/*
 * Plays the stage-end overlay. Start finds four text meshes and the child particle systems, builds
 * the sequence and hides the texts. StartSeqGoal begins the sequence, and Update advances it each
 * frame. The steps slide in and spin the texts and count up Values.fishCnt with a coin sound.
 * Stage clearing then decides whether text3 and the particles are shown, and the last step sends
 * GoMenu.
 */
using UnityEngine;

public class GuiCamera : MonoBehaviour
{
	TextMesh text0;
	TextMesh text1;
	TextMesh text2;
	TextMesh text3;

	ParticleSystem[] particles;

	Sequence seq;

	void Start ()
	{
		text0 = transform.FindChild ("text0").GetComponent <TextMesh> ();
		text1 = transform.FindChild ("text1").GetComponent <TextMesh> ();
		text2 = transform.FindChild ("text2").GetComponent <TextMesh> ();
		text3 = transform.FindChild ("text3").GetComponent <TextMesh> ();
		particles = transform.GetComponentsInChildren <ParticleSystem> ();
		// The texts are hidden after the sequence is built, so nothing shows until StartSeqGoal
		// runs.
		SetSeqGoal ();
			
		text0.renderer.enabled = false;
		text1.renderer.enabled = false;
		text2.renderer.enabled = false;
		text3.renderer.enabled = false;
	}

	void Update ()
	{
		seq.Update ();
	}

	public void StartSeqGoal ()
	{
		seq.Start ();
	}

	public void StartHanabi ()
	{
		foreach (var particle in particles) {
			particle.Play ();
		}
	}

	void SetSeqGoal ()
	{
		float angleCnt = 0f;

		SE se = Objs.se.Instance;

		seq = new Sequence ();

		// 表示
		seq.Add (new SeqEvent {
			Time = 1f,
			
			Enter = () => {
				text0.renderer.enabled = true;

				Vector3 pos = text0.transform.localPosition;
				text0.transform.localPosition = new Vector3 (pos.x, pos.y, 0f);
				se.Play (SE.EClips.Sweep);
			},

			Loop = () => {
				Vector3 pos = text0.transform.localPosition;
				// The slide-in moves local z from 0 at 2 units per second until it reaches 1.2,
				// about 0.6 s into the 1 s step.
				if (pos.z < 1.2) {
					text0.transform.localPosition = new Vector3 (pos.x, pos.y, pos.z + Time.deltaTime * 2f);
				}
			}
		});
		
		// くるくる
		seq.Add (new SeqEvent {
			Time = 1f,
			
			Enter = () => {
				angleCnt = 0f;
				se.Play (SE.EClips.Goal);

				// The pen stops once the goal is reached.
				Objs.pen.Instance.Freeze ();
			},
			
			Loop = () => {
				float spin = Time.deltaTime * 800f;
				text0.transform.Rotate (Vector3.right, spin);
				angleCnt += spin;
				// At 800° per second the text passes two full turns after about 0.9 s; from then
				// on each call snaps it back upright.
				if (angleCnt >= 360f * 2f) {
					text0.transform.eulerAngles = Vector3.zero;
				}
			}
		});
		
		// 表示
		seq.Add (new SeqEvent {
			Time = 1f,
			
			Enter = () => {
				text1.renderer.enabled = true;

				Vector3 pos = text1.transform.localPosition;
				text1.transform.localPosition = new Vector3 (pos.x, pos.y, 0f);
				se.Play (SE.EClips.Sweep);
			},

			Loop = () => {
				Vector3 pos = text1.transform.localPosition;
				if (pos.z < 1.2) {
					text1.transform.localPosition = new Vector3 (pos.x, pos.y, pos.z + Time.deltaTime * 2f);
				}
			}
		});

		// 魚数表示
		int cnt = 0;
		seq.Add (new SeqEvent {
			Time = 1f,
			
			Enter = () => {
				text2.text = "0";
				text2.renderer.enabled = true;

				Vector3 pos = text2.transform.localPosition;
				text2.transform.localPosition = new Vector3 (pos.x, pos.y, 0f);
			},
			
			Loop = () => {
				Vector3 pos = text2.transform.localPosition;
				if (pos.z < 1.2) {
					text2.transform.localPosition = new Vector3 (pos.x, pos.y, pos.z + Time.deltaTime * 2f);
				}
			},
			
			Exit = () => {
				se.Play (SE.EClips.Coin);
				// The counter restarts at 0 before the counting step begins.
				cnt = 0;
			}
			
		});
		
		seq.Add (new SeqEvent {
			Time = 0.1f,
			Enter = () => {
				// Shows the current count; with Time 0.1 this step sets the pace of the count-up.
				text2.text = cnt.ToString ();
			},

			Exit = () => {
				int target = Values.fishCnt;
				cnt++;
				// Exit raises cnt and calls seq.Again while cnt is at most fishCnt. With fishCnt
				// 2, Again is called after cnt becomes 1 and 2, and the Coin sound stops when cnt
				// reaches 3.
				if (cnt <= target) {
					seq.Again ();
				} else {
					se.Stop (SE.EClips.Coin);
				}
			}
		});

		// 花火
		seq.Add (new SeqEvent {
			Time = 2f,
			Enter = () => {
				// A cleared stage ends this step at once.
				if (Values.IsStageCleared) {
					seq.Exit ();
				}
			},
			Exit = () => {
				// When the stage is not cleared, the FishCnt sound plays and Skip(3) is called;
				// the three steps after this one are the text3 slide, the particle step and the
				// GoMenu step.
				if (!Values.IsStageCleared) {
					se.Play (SE.EClips.FishCnt);
					seq.Skip (3);
				}
			}
		});

		// 表示
		seq.Add (new SeqEvent {
			Time = 1f,
			
			Enter = () => {
				text3.renderer.enabled = true;
				
				Vector3 pos = text3.transform.localPosition;
				text3.transform.localPosition = new Vector3 (pos.x, pos.y, 0f);
				se.Play (SE.EClips.Hit);
			},
			
			Loop = () => {
				Vector3 pos = text3.transform.localPosition;
				if (pos.z < 1.2) {
					text3.transform.localPosition = new Vector3 (pos.x, pos.y, pos.z + Time.deltaTime * 2f);
				}
			}
		});

		seq.Add (new SeqEvent {
			Time = 4f,
			Enter = () => {
				StartHanabi ();
				se.Play (SE.EClips.Clear);
			}
		});

		seq.Add (new SeqEvent {
			Time = 2f,
			Exit = () => {
				// GoMenu is answered by whatever script handles the message queue.
				Message.Send (Message.EMsg.GoMenu);
			}
		});
	}
}
