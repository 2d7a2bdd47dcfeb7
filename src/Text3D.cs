/*
 * Plays the start countdown on a 3D text: Ready! slides in and flips twice, then GO! sends
 * StartPlaying, flies off and hides. Start builds it; SeqStart runs it.
 */
using UnityEngine;

public class Text3D : MonoBehaviour {
	
	TextMesh mesh;
	Sequence seq;

	void Start () {
		mesh = GetComponent<TextMesh>();
		MakeSequance();
	}
	
	void Update () {
		seq.Update();
	}
	
	public void SeqStart(){
		seq.Start();
	}
	
	void MakeSequance(){
		SE se = Objs.se.Instance;
		
		seq = new Sequence();
		seq.Add( new SeqEvent(){
			Enter = () => {
				mesh.text = "Ready!";
				transform.position = new Vector3(0,1.1f,-3);
			},
			Loop = () => {
				Vector3 v = transform.position;
				// Moves 3 units per second from z -3, so this ends after about 1 s.
				v.z += 3 * Time.deltaTime;
				if( v.z>0 ){
					seq.Exit();
				}
				transform.position = v;
			}
		});
		
		float angleCnt = 0;
		seq.Add( new SeqEvent(){
			Enter = () => {
				se.Play(SE.EClips.Ready);
				angleCnt = 0;
			},
			Loop = () => {
				// 500 degrees per second, so two turns take about 1.44 s.
				float a = Time.deltaTime*500;
				transform.Rotate(Vector3.right, a);
				angleCnt += a;
				if( angleCnt>=360*2 ){
					transform.localEulerAngles = Vector3.zero;
					seq.Exit();
				}
			}
		});
				
		seq.Add( new SeqEvent(){
			Time = 1,
			Enter = () => {
				mesh.text = "GO!";
				se.Play(SE.EClips.Start);
				transform.position = new Vector3(0,1.1f,0);
				Message.Send(Message.EMsg.StartPlaying);
			},
		});
		
		seq.Add( new SeqEvent(){
			Loop = () => {
				Vector3 v = transform.position;
				// 30 units per second to z 20, about 0.67 s.
				v.z += 30 * Time.deltaTime;
				if( v.z>20 ){
					seq.Exit();
				}
				transform.position = v;
			}
		});
		
		// Hides the text once its 1 s has passed.
		seq.Add( new SeqEvent(){
			Time = 1,
			Exit = () => {
				mesh.renderer.enabled = false;
			},
		});
	}
	
}
