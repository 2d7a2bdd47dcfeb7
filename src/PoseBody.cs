/*
 * Maps five poses to body tilt targets on one MoveSwing and restarts its motion; asking for the
 * current pose again does nothing.
 */
using UnityEngine;

public class PoseBody {
	MoveSwing body;
	
	public PoseBody(MoveSwing b){
		body = b;
		body.freqRot = new Vector3(0,0,1);
		body.gainRot = new Vector3(0,0,2);
	}

	int curN = -1;
	public void Pose(int n){
		if( curN==n )	return;
		curN = n;
		switch(n){
		case 0:
			body.targetRot = new Vector3(0,0,0);
			break;
		case 1:
			body.targetRot = new Vector3(15,0,0);
			break;
		case 2:
			body.targetRot = new Vector3(-15,0,0);
			break;
		case 3:
			body.targetRot = new Vector3(0,0,15);
			break;
		case 4:
			body.targetRot = new Vector3(0,0,-15);
			break;
		}
		body.Start(0.5f);
	}
	
	public void Randomize(){
		// Integer Range excludes 5, so n is 0 to 4.
		int n = Random.Range(0,5);
		Pose(n);
	}
}
