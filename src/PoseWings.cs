/*
 * Five wing poses setting z rotation targets for both wings, then restarting their MoveSwing; a
 * repeated pose is ignored.
 */
using UnityEngine;

public class PoseWings {
	MoveSwing wingL;
	MoveSwing wingR;
	
	public PoseWings(MoveSwing l,MoveSwing r){
		wingL = l;
		wingR = r;
		wingL.freqRot = new Vector3 (0,0,5);
		wingL.gainRot = new Vector3 (0,0,-5);
		// The right wing uses the left wing's negated swing gain.
		wingR.freqRot = new Vector3 (0,0,5);
		wingR.gainRot = new Vector3 (0,0,5);
	}

	int curN = -1;
	public void Pose(int n){
		if( curN==n )	return;
		curN = n;
		switch(n){
		// Poses 0 and 1 mirror the wings; 3 and 4 turn both the same way; 2 centres them.
		case 0:
			wingL.targetRot = new Vector3(0,0,-60);
			wingR.targetRot = new Vector3(0,0,60);
			break;
		case 1:
			wingL.targetRot = new Vector3(0,0,80);
			wingR.targetRot = new Vector3(0,0,-80);
			break;
		case 2:
			wingL.targetRot = new Vector3(0,0,0);
			wingR.targetRot = new Vector3(0,0,0);
			break;
		case 3:
			wingL.targetRot = new Vector3(0,0,60);
			wingR.targetRot = new Vector3(0,0,60);
			break;
		case 4:
			wingL.targetRot = new Vector3(0,0,-60);
			wingR.targetRot = new Vector3(0,0,-60);
			break;
		}
		wingL.Start(0.3f);
		wingR.Start(0.3f);
	}
	
	public void Randomize(){
		int n = Random.Range(0,5);
		Pose(n);
	}
}
