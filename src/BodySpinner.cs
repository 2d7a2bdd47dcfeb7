/*
 * Tracks a Y angle in degrees. AddSpin adds clamped speed and spins freely with decay, while Front
 * and Back run at 200 toward a fixed angle and stop there; Update returns the angle wrapped into
 * 0–360.
 */
using UnityEngine;

public class BodySpinner {
	enum EState {
		Idle,
		Spinning,
		Stopping
	}

	EState State;
	float To;
	public float Cur;
	public float Speed;
	float spinTime;

	public BodySpinner() {
	}

	public void AddSpin(float s) {
		Speed += s;
		State = EState.Spinning;
		if (Speed > 1500f) {
			Speed = 1500f;
		}
		if (Speed < -1500f) {
			Speed = -1500f;
		}
		spinTime = 0f;
	}

	public void Front() {
		To = 180f;
		Speed = 200f;
		// From 90 the angle runs up to 180; from 270 it runs down to 180.
		if (0 <= Cur && Cur <= 180f) {
			Speed = Mathf.Abs (Speed);
		}
		if (180f <= Cur && Cur < 360f) {
			Speed = - Mathf.Abs (Speed);
		}
		State = EState.Stopping;
	}

	public void Back() {
		Speed = 200f;
		if (0 <= Cur && Cur <= 180f) {
			To = 0f;
			Speed = -Mathf.Abs (Speed);
		}
		if (180f <= Cur && Cur < 360f) {
			To = 360f;
			Speed = Mathf.Abs (Speed);
		}
		State = EState.Stopping;
	}

	public float Update() {
		switch (State) {
		case EState.Idle:
			break;
		case EState.Spinning:
			Cur += Time.deltaTime * Speed;
			spinTime += Time.deltaTime;
			// The factor shrinks as spinTime grows, so the decay quickens the longer the spin
			// lasts, and the Spinning state never ends on its own.
			Speed *= Mathf.Pow(0.99f, spinTime);
			break;
		case EState.Stopping:
			Cur += Time.deltaTime * Speed;
			if (Speed > 0 && Cur >= To) {
				Cur = To;
				Speed = 0f;
				State = EState.Idle;
			} else if (Speed < 0 && Cur <= To) {
				Cur = To;
				Speed = 0f;
				State = EState.Idle;
			}
			break;
		}
		Cur += 360f;
		Cur %= 360f;
		return Cur;
	}
}
