/*
 * Drives one fish. It ages the fish and removes generated ones after 30 s, and it gives random
 * hops. It keeps a flat shadow under the fish that fades with height. While a magnet is on, red
 * fish are pulled by the blue magnet and pushed by the red one, and blue fish the other way round.
 * Touching the pen sends GotFish; entering the sea trigger destroys the fish.
 */
using UnityEngine;

public class Fish : MonoBehaviour
{
	public bool isRed = true;
	public bool isGenerated = false;

	float maskTime;
	GameObject shadow;
	float age;

	Sea sea;

	void Start ()
	{
		shadow = transform.FindChild ("Shadow").gameObject;
		age = 0f;
	}
	
	void Update ()
	{
		age += Time.deltaTime;
		// Only spawned fish (isGenerated, set by FishGen) expire; placed ones stay.
		if (isGenerated && age > 30f) {
			Destroy (gameObject);
		}
		maskTime += Time.deltaTime;
		// A 3% chance per frame once at least 1 s has passed, so the rate of hops depends on frame
		// rate.
		if (Random.value < 0.03f && maskTime > 1.0f) {
			rigidbody.AddForce (Vector3.up * 0.12f / 5f, ForceMode.Impulse);
			Vector3 rnd = new Vector3 ();
			rnd.x = Random.Range (-5f, 5f);
			rnd.z = Random.Range (-5f, 5f);
			rigidbody.AddTorque (rnd, ForceMode.Impulse);
			maskTime = 0f;
		}

		Vector3 posShadow = transform.position;
		posShadow.y = 0.01f;
		shadow.transform.position = posShadow;
		shadow.transform.eulerAngles = new Vector3 (90f, 0f, 0f);

		float y = transform.position.y;
		// Shadow alpha falls with height: at y 0.5 it is 0.9 - 0.35 = 0.55, it reaches 0 near y
		// 1.29 and is clamped there, and at or below ground the shadow is hidden.
		float alpha = 0.9f - 0.7f * y;
		if (y <= 0f) {
			alpha = 0f;
		}
		if (alpha < 0f) {
			alpha = 0f;
		}
		Color cl = shadow.renderer.material.color;
		cl.a = alpha;
		shadow.renderer.material.color = cl;
		
		if (isRed) {
			if (Values.magnetBlue) {
				Closer ();
			} else if (Values.magnetRed) {
				Away ();
			}
		} else {
			if (Values.magnetBlue) {
				Away ();
			} else if (Values.magnetRed) {
				Closer ();
			}
		}
	}

	void Closer ()
	{
		Pen pen = Objs.pen.Instance;
		Vector3 vtFish2Pen = pen.transform.position - transform.position;
		vtFish2Pen.y = 0f;
		// Within 5 units the pull has a fixed size, and the horizontal velocity is damped by 5% so
		// the fish does not orbit.
		if (vtFish2Pen.magnitude < 5f) {
			rigidbody.AddForce (vtFish2Pen.normalized * 0.2f);
			Vector3 velo = rigidbody.velocity;
			velo.y = 0f;
			rigidbody.AddForce (-velo * 0.05f);
		}
	}

	void Away ()
	{
		Pen pen = Objs.pen.Instance;
		Vector3 vtFish2Pen = pen.transform.position - transform.position;
		vtFish2Pen.y = 0f;
		// Within 2 units the push grows with distance: 0.02 at 1 unit and 0.01 at half a unit.
		if (vtFish2Pen.magnitude < 2f) {
			rigidbody.AddForce (-vtFish2Pen * 0.02f);
		}
	}

	void OnCollisionEnter (Collision colInfo)
	{
		Pen pen = Objs.pen.Instance;
		if (colInfo.gameObject == pen.gameObject) {
			// The fish is removed only during play, but the message is sent either way.
			if (Values.playing) {
				Destroy (gameObject);
			}
			Message.Send (Message.EMsg.GotFish);
		}
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject == Objs.sea.gameObject) {
			Destroy (gameObject);
		}
	}
}
