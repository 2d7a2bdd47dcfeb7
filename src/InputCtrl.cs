/*
 * Turns drags of mouse button 0 into pen motion and spin. Pressing calls ChangePose and resets
 * tracking. While the button is held, every 0.1 s the screen delta goes to AddMove, and the signed
 * angle between the last two deltas goes to AddSpin. Releasing flushes whatever delta is left.
 */
using UnityEngine;

public class InputCtrl : MonoBehaviour
{
	float dltTime;
	Vector3 prevXy;
	Vector3 prevDltXy;

	void Start ()
	{
	}
	
	void Update ()
	{
		Pen pen = Objs.pen.Instance;


		if (Input.GetMouseButtonDown (0)) {
			pen.ChangePose ();
			dltTime = 0f;
			prevXy = Input.mousePosition;
			prevDltXy = Vector3.zero;
		}

		if (Input.GetMouseButton (0)) {
			dltTime += Time.deltaTime;
			// At most one sample is taken per frame, even when a frame runs longer than 0.1 s.
			if (dltTime >= 0.1f) {
				Vector3 vtDlt = Input.mousePosition - prevXy;
				if (vtDlt != Vector3.zero) {
					pen.AddMove (vtDlt);
				}

				if (prevDltXy.magnitude > 0f && vtDlt.magnitude > 0f) {
					float deg = Vector3.Angle (prevDltXy, vtDlt);
					// A negative cross z counts as positive spin: deltas (1,0) then (0,-1) give a
					// 90° angle and cross z -1, so +90 (a clockwise turn with screen y up).
					deg *= Vector3.Cross (prevDltXy, vtDlt).z < 0f ? 1 : -1;
					pen.AddSpin (deg);
				}

				prevXy = Input.mousePosition;
				prevDltXy = vtDlt;
				// Subtracting 0.1 instead of zeroing keeps the leftover time, so samples stay on a
				// 0.1 s grid.
				dltTime -= 0.1f;
			}
		}

		if (Input.GetMouseButtonUp (0)) {
			Vector3 vtDlt = Input.mousePosition - prevXy;
			if (vtDlt != Vector3.zero) {
				pen.AddMove (vtDlt);
			}
			if (prevDltXy.magnitude > 0f && vtDlt.magnitude > 0f) {
				float deg = Vector3.Angle (prevDltXy, vtDlt);
				deg *= Vector3.Cross (prevDltXy, vtDlt).z < 0f ? 1 : -1;
				pen.AddSpin (deg);
			}
		}

	}
}
