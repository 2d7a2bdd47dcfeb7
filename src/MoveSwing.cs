/*
 * Animates a position and a rotation in two phases. Start records the current pose, and Moving
 * interpolates from it to the targets over the given seconds. Swinging then keeps oscillating each
 * axis around the targets until Start is called again.
 */
using UnityEngine;

public class MoveSwing {
	enum EState {
		Idle,
		Moving,
		Swinging
	}

	EState	State;

	public Vector3	curPos;
	public Vector3	curRot;
	Vector3	startPos;
	Vector3	startRot;

	public Vector3	targetPos;
	public Vector3	targetRot;

	public Vector3	freqPos;
	public Vector3	gainPos;
	public Vector3	freqRot;
	public Vector3	gainRot;

	float	secSum;
	float	secMax;

	public MoveSwing() {
	}

	// Use this for initialization
	public void Start(float s) {
		startPos = curPos;
		startRot = curRot;
		secMax = s;
		secSum = 0f;
		State = EState.Moving;
	}

	// Update is called once per frame
	public void Update () {
		switch (State) {
		case EState.Idle:
			break;
		case EState.Moving:
			// Uses secSum before this frame's time is added, so the first Moving frame returns the
			// start pose.
			curPos = Vector3.Lerp (startPos, targetPos, secSum / secMax);
			curRot = Vector3.Lerp (startRot, targetRot, secSum / secMax);
			secSum += Time.deltaTime;
			if (secSum >= secMax) {
				curPos = targetPos;
				curRot = targetRot;
				secSum = 0f;
				State = EState.Swinging;
			}
			break;
		case EState.Swinging:
			// Each axis is the target plus sin(2π·t·freq)·gain; a freq of 0.5 with a gain of 10
			// swings ±10 with a 2-second period.
			float rad = 2f * Mathf.PI * secSum;
			float x = targetPos.x + Mathf.Sin (rad * freqPos.x) * gainPos.x;
			float y = targetPos.y + Mathf.Sin (rad * freqPos.y) * gainPos.y;
			float z = targetPos.z + Mathf.Sin (rad * freqPos.z) * gainPos.z;
			curPos = new Vector3 (x, y, z);
			float rx = targetRot.x + Mathf.Sin (rad * freqRot.x) * gainRot.x;
			float ry = targetRot.y + Mathf.Sin (rad * freqRot.y) * gainRot.y;
			float rz = targetRot.z + Mathf.Sin (rad * freqRot.z) * gainRot.z;
			curRot = new Vector3 (rx, ry, rz);
			secSum += Time.deltaTime;
			break;
		}
	}
}
