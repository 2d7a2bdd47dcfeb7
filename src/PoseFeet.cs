/*
 * Five foot poses: each sets rotation and position targets on both MoveSwing objects and restarts
 * both, and the current pose is not reapplied.
 */
using UnityEngine;

public class PoseFeet {
	MoveSwing footL;
	MoveSwing footR;
	
	public PoseFeet(MoveSwing l,MoveSwing r){
		footL = l;
		footR = r;
		footL.freqRot = new Vector3(3,0,0);
		footL.gainRot = new Vector3(2,0,0);
		footL.freqPos = new Vector3(2,0,0);
		footL.gainPos = new Vector3(0.01f,0,0);
		
		// The right foot uses the negated gains of the left.
		footR.freqRot = new Vector3(3,0,0);
		footR.gainRot = new Vector3(-2,0,0);
		footR.freqPos = new Vector3(2,0,0);
		footR.gainPos = new Vector3(-0.01f,0,0);
	}

	int curN = -1;
	public void Pose(int n){
		if( curN==n )	return;
		curN = n;
		switch(n){
		case 0:
			footL.targetRot = new Vector3(0,0,0);
			footL.targetPos = new Vector3(0,0,0);
			footR.targetRot = new Vector3(0,0,0);
			footR.targetPos = new Vector3(0,0,0);
			break;
		case 1:
			// Poses 1 and 2 lift one foot by 0.04 and turn it -40; pose 3 turns the right foot and
			// pose 4 the left by 25, without lifting.
			footL.targetRot = new Vector3(-40,0,0);
			footL.targetPos = new Vector3(0,0.04f,0)	;
			footR.targetRot = new Vector3(0,0,0);
			footR.targetPos = new Vector3(0,0,0);
			break;
		case 2:
			footL.targetRot = new Vector3(0,0,0);
			footL.targetPos = new Vector3(0,0,0);
			footR.targetRot = new Vector3(-40,0,0);
			footR.targetPos = new Vector3(0,0.04f,0);
			break;
		case 3:
			footL.targetRot = new Vector3(0,0,0);
			footL.targetPos = new Vector3(0,0,0);
			footR.targetRot = new Vector3(25,0,0);
			footR.targetPos = new Vector3(0,0,0);
			break;
		case 4:
			footL.targetRot = new Vector3(25,0,0);
			footL.targetPos = new Vector3(0,0,0);
			footR.targetRot = new Vector3(0,0,0);
			footR.targetPos = new Vector3(0,0,0);
			break;
		}
		footL.Start(0.2f);
		footR.Start(0.2f);
	}
	
	public void Randomize(){
		// n is 0 to 4, one per case.
		int n = Random.Range(0,5);
		Pose(n);
	}
}
