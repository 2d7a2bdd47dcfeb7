/*
 * Drives a figure's body, feet and wings with five MoveSwing animators and one shared BodySpinner.
 * Pose objects built over the swings set their targets, and Update advances everything, then
 * copies the results onto the assigned GameObjects' transforms.
 */
using UnityEngine;

public class BodyAnim {
	public GameObject objBody;
	public GameObject objFootL;
	public GameObject objFootR;
	public GameObject objWingL;
	public GameObject objWingR;

	PoseWings	poseWings;
	PoseFeet	poseFeet;
	PoseBody	poseBody;
	BodySpinner	spin = new BodySpinner();

	MoveSwing body = new MoveSwing();
	MoveSwing footL = new MoveSwing();
	MoveSwing footR = new MoveSwing();
	MoveSwing wingL = new MoveSwing();
	MoveSwing wingR = new MoveSwing();

	public BodyAnim() {
		poseWings = new PoseWings (wingL, wingR);
		poseFeet = new PoseFeet (footL, footR);
		poseBody = new PoseBody (body);
	}

	public void AddSpin(float s) {
		spin.AddSpin (s);
	}

	public void ChangePose() {
		poseWings.Randomize ();
		poseBody.Randomize ();
		poseFeet.Randomize ();
	}

	public void Front() {
		poseWings.Pose (0);
		poseBody.Pose (0);
		poseFeet.Pose (0);
		// Besides applying pose index 0 everywhere, this also turns the spinner to 180 degrees.
		spin.Front ();
	}

	public void Back() {
		poseWings.Pose (1);
		spin.Back ();
	}

	public float GetSpinSpeed() {
		return spin.Speed;
	}

	public void Update() {
		body.Update ();
		footL.Update ();
		footR.Update ();
		wingL.Update ();
		wingR.Update ();
		spin.Update ();

		// Body and feet take their Y rotation from the spinner instead of from their own swing, so
		// they turn together; wings keep their swing rotation untouched.
		objBody.transform.localEulerAngles = new Vector3 (body.curRot.x, spin.Cur, body.curRot.z);

		objFootL.transform.localEulerAngles = new Vector3 (footL.curRot.x, spin.Cur, footL.curRot.z);
		objFootL.transform.localPosition = footL.curPos;

		objFootR.transform.localEulerAngles = new Vector3 (footR.curRot.x, spin.Cur, footR.curRot.z);
		objFootR.transform.localPosition = footR.curPos;

		objWingL.transform.localEulerAngles = wingL.curRot;
		objWingR.transform.localEulerAngles = wingR.curRot;
	}
}
