/*
 * Sends Jump when the pen's BallMid child enters this trigger.
 */
using UnityEngine;

public class Jumper : MonoBehaviour
{
	void OnTriggerEnter (Collider other)
	{
		Pen pen = Objs.pen.Instance;
		GameObject go = pen.transform.FindChild ("BallMid").gameObject;
		if (other.gameObject == go) {
			Message.Send (Message.EMsg.Jump);
		}
	}
}
