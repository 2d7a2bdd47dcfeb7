/*
 * Registers itself in Objs.sea and sends Dive when the Pen enters its trigger.
 */
using UnityEngine;

public class Sea : MonoBehaviour {
	
	void Awake(){
		Objs.sea = this;
	}
	
	void Update () {
	}
	
	void OnTriggerEnter(Collider other){
		Pen pen = Objs.pen.Instance;
		if( other.gameObject==pen.gameObject ){
			Message.Send(Message.EMsg.Dive);
		}
	}
}
