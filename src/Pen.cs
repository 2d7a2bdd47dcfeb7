/*
 * Controls the player's Pen body: each Update damps horizontal speed, updates the pose through
 * BodyAnim and checks for a fall. Move and spin input work only while isGrouded and inputEnabled
 * are both true; effects go to PenEfx.
 */
using UnityEngine;

public class Pen : MonoBehaviour {
	BodyAnim bodyAnim;
	PenEfx penEfx;
	
	bool inputEnabled;
	bool isDown;
	float downTime;
	
	void Awake(){
		bodyAnim = new BodyAnim();
		bodyAnim.objBody = transform.FindChild("Body").gameObject;
		bodyAnim.objFootL = transform.FindChild("FootL").gameObject;
		bodyAnim.objFootR = transform.FindChild("FootR").gameObject;
		bodyAnim.objWingL = transform.FindChild("Body/WingL").gameObject;
		bodyAnim.objWingR = transform.FindChild("Body/WingR").gameObject;	
		
		penEfx = GetComponent<PenEfx>();
	}
	
	void Start () {
	}
	
	void Update () {
		Vector3 v = rigidbody.velocity;
		v.y = 0;
		// A force of -0.2 times horizontal velocity acts as friction; vertical motion is left
		// alone.
		rigidbody.AddForce(- v * 0.2f);
		UpdatePose();
		CheckDown();
	}
	
	public void StartPlaying(){
		inputEnabled = true;
		
		isDown = false;
		bodyAnim.Front();
		rigidbody.isKinematic = false;
		rigidbody.velocity = Vector3.zero;	
		rigidbody.angularVelocity = Vector3.zero;
	}
	
	public void StopInput(){
		inputEnabled = false;
	}
	
	public void Freeze(){
		rigidbody.isKinematic = true;
	}
	
	public void Reset(float rot){
		inputEnabled = false;
		
		transform.eulerAngles = new Vector3(0,rot,0);
		rigidbody.isKinematic = false;
		rigidbody.drag = 0;
		penEfx.Reset();
	}
	
	public void AddMove(Vector3 xy){
		// isGrouded is set and cleared by the floor collision callbacks.
		if( !isGrouded )	return;
		if( !inputEnabled )	return;
		
		// Caps input length at 100, e.g. (300,400) becomes (60,80).
		if( xy.magnitude>100 ){
			xy = xy.normalized * 100;
		}
		
		Vector3 v = rigidbody.velocity;
		v.y = 0;
		// Input pushes only while horizontal speed is below 8.
		if( v.magnitude<8 ){ 
			rigidbody.AddForce( transform.forward.normalized * xy.y * 2 );
			rigidbody.AddForce( transform.right.normalized * xy.x * 2 );
		}
	}
	
	public void AddSpin(float spin){
		if( !isGrouded )	return;
		if( !inputEnabled )	return;

		bodyAnim.AddSpin( spin * 1 );
	}
	
	float dltPose;
	public void ChangePose(){
		bodyAnim.ChangePose();
		dltPose = 0;
	}
	
	public void Jump(){
		rigidbody.AddForce(Vector3.up*2, ForceMode.Impulse);
		Objs.se.Instance.Play(SE.EClips.Jump);
	}
	
	public void Fish(int cnt){
		penEfx.Fish(cnt);
		Status.GetFish();
	}
	
	public void Dive(){
		penEfx.Dive();
	}
	
	public void Down(){
		rigidbody.drag = 1.5f;
		penEfx.Down();
	}
		
	public void Goal(){
		rigidbody.drag = 2.5f;
		bodyAnim.Back();
	}

	public void Front(){
		bodyAnim.Front();
	}
	
	public void Back(){
		bodyAnim.Back();
	}
	
	public void MagnetStart(bool blue){
		penEfx.MagnetStart(blue);
		Objs.se.Instance.Play(SE.EClips.Magnet);
	}

	public void MagnetEnd(){
		penEfx.MagnetEnd();
	}
	
	bool isGrouded;
	void OnCollisionEnter(Collision colInfo){
		if( colInfo.gameObject.tag=="floor" ){
			isGrouded = true;
		}else if( colInfo.gameObject.name=="Sea" ){
			print("Dive");
		}
	}
	
	void OnCollisionExit(Collision colInfo){
		if( colInfo.gameObject.tag=="floor" ){
			isGrouded = false;
		}	
	}
	
	bool prevMoving;
	void UpdatePose(){
		bodyAnim.Update();
		
		float sp =  Mathf.Abs(rigidbody.velocity.x);
		float ss =  Mathf.Abs(bodyAnim.GetSpinSpeed());

		// Moving means x speed of at least 0.9 or spin speed of at least 20.
		bool moving = (sp>=0.9f||ss>=20);

		// When motion stops, the Pen faces front if input is on, otherwise back.
		if( prevMoving && !moving ){
			if( inputEnabled ){
				bodyAnim.Front();	
			}else{
				bodyAnim.Back();	
			}
		}

		dltPose += Time.deltaTime;
		if( moving ){
			// A random pose change has a 10% chance per frame, once 0.8 s have passed since the
			// last change.
			if( Random.value<0.1f && dltPose>0.8f ){
				bodyAnim.ChangePose();
				dltPose = 0;
			}
		}
		prevMoving = moving;
	}
	
	public float GetSpin(){
		return bodyAnim.GetSpinSpeed();
	}
	
	void CheckDown(){
		Vector3 v = transform.position + transform.up*0.3f;
		// A point 0.3 along the Pen's own up axis falling below y 0.3 means it lies down; PenDown
		// is sent once until StartPlaying clears isDown.
		if( !isDown && v.y<0.3f ){
			Message.Send(Message.EMsg.PenDown);
			isDown = true;
		}
		
		// Below y -0.3 physics stops for the body.
		if( transform.position.y<-0.3f ){
			rigidbody.isKinematic = true;
		}
	}
}
