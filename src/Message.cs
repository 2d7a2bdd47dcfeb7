/*
 * Static queue of game events shared by all senders: Send logs and enqueues, and readers should
 * check Count before Receive, since dequeuing an empty Queue throws.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Message : MonoBehaviour {
	public enum EMsg{
		GotFish,
		PenDown,
		Goal,
		GoMenu,
		Jump,
		Dive,
		StartPlaying,
		MagnetRed,
		MagnetBlue,
	}
	
	private static Queue<EMsg> queue = new Queue<EMsg>();
	
	public static void Send(EMsg m){
		print("SendMsg "+m);
		queue.Enqueue(m);
	}
	
	public static EMsg Receive(){
		return queue.Dequeue();
	}
	
	public static int Count{ get{ return queue.Count; }}
	public static void Clear(){
		print("Que Clear");
		queue.Clear();
	}
	
}
