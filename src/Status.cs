/*
 * Static counters; Reset sets pens to 2 and clears gameOver but keeps fishCnt.
 */
using UnityEngine;

public class Status{
	public static int penCnt = 5;
	public static int fishCnt;
	public static bool gameOver;
	
	static public void Reset(){
		gameOver = false;
		penCnt = 2;
	}
	
	static public void GetFish(){
		fishCnt ++;
	}
	
	static public void PenDown(){
		penCnt --;
	}
}
