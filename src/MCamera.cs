/*
 * Keeps the camera behind the Pen, turning toward the yaw in Values.camAngle and easing distance
 * and look height toward targets that Reset and HoverStart set; the Pen's yaw then follows the
 * camera.
 */
using UnityEngine;

public class MCamera : MonoBehaviour {
	float dstHeight = 0.8f;
	float dstDistance = 6f;
	
	float curHeight = 0.8f;
	float curDistance = 6f;
	float fwdVecY;
	
	float dstAngle;
	float time;
	
	void Start () {
	
	}
	
	void Update () {
		FollowUpdate();
	}
	
	void FollowUpdate(){
		Pen pen = Objs.pen.Instance;
		
		time += Time.deltaTime;
		fwdVecY = Values.camAngle;
		if( dstAngle!=fwdVecY ){
			dstAngle = fwdVecY;
			time = 0f;
		}
		// The factor grows with time since the target last changed, so turns start slowly: after 1
		// s each frame covers 1.5% of the remaining angle.
		float y  = Mathf.LerpAngle(transform.eulerAngles.y,dstAngle,time*0.015f);
		curHeight = Mathf.Lerp(curHeight,dstHeight,Time.deltaTime*2);
		curDistance = Mathf.Lerp(curDistance,dstDistance,Time.deltaTime*2);
		
		Quaternion rot = Quaternion.Euler(0,y,0);
		Vector3 vcam = pen.transform.position;
		vcam -= rot * Vector3.forward *curDistance;
		
		// Height is fixed at 2.5; curHeight only moves the look-at point.
		vcam.y = 2.5f;
		transform.position = vcam;
		
		Vector3 vbase = pen.transform.position;
		vbase.y = curHeight;
		transform.LookAt(vbase);
		
		Vector3 penRot = pen.gameObject.transform.eulerAngles;
		Quaternion crot = Quaternion.Euler(penRot.x,y,penRot.z);
		Quaternion crot2 = Quaternion.RotateTowards(pen.transform.rotation,crot,Time.deltaTime*100);
		pen.gameObject.transform.rotation = crot2;
	}

	public void Reset(float angle){
		transform.eulerAngles = new Vector3(0,angle,0);
		fwdVecY = angle;
		dstAngle = angle;
		dstHeight = 0.8f;
		dstDistance = 6f;
		curHeight = dstHeight;
		curDistance = dstDistance;
	}
	
	public void HoverStart(){
		Pen pen = Objs.pen.Instance;
		if( pen.transform.position.y<0 )	dstDistance = 4f;
		else				dstDistance = 2.5f;
		dstHeight = 0.1f;
	}
}
