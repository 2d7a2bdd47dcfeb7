/*
 * Releases a batch of fish once the pen comes near. The state starts at Wait, the enum default. It
 * moves to Genarating when the pen is within area units, and each spawn then sets the next spawn
 * time. After fishCount spawns it sleeps for good.
 */
using UnityEngine;

public class FishGen : MonoBehaviour
{
	public GameObject fishPrefabRed;
	public GameObject fishPrefabBlue;

	public int fishCount = 10;
	public float ratioRed = 1f;
	public float angle = 10f;
	public float interval = 3f;
	public float area = 8f;

	GameObject pFishGen;

	enum EState
	{
		Wait,
		Genarating,
		Sleep,
	}

	EState state;

	float timeNext;
	float time;

	void Start ()
	{
		pFishGen = transform.FindChild ("ParticleFishGen").gameObject;
	}

	void Update ()
	{

		Pen pen = Objs.pen.Instance;
		Vector3 vtPos = pen.transform.position - transform.position;
		float dist = vtPos.magnitude;

		switch (state) {
		case EState.Wait:
			// Distance is measured in 3D from this spawner to the pen.
			if (dist < area) {
				state = EState.Genarating;
				time = 0f;
				timeNext = 0f;
			}
			break;

		case EState.Genarating:
			time += Time.deltaTime;
			// time keeps running while play is off, so the first spawn after play resumes comes at
			// once.
			if (Values.playing && time > timeNext) {
				GameObject go;
				// ratioRed is the chance of a red fish; at the default of 1 every fish is red.
				if (Random.value < ratioRed) {
					go = (GameObject)Instantiate (fishPrefabRed, transform.position, Quaternion.identity);
				} else {
					go = (GameObject)Instantiate (fishPrefabBlue, transform.position, Quaternion.identity);
				}
				Fish fish = go.GetComponent <Fish> ();
				// Marks the fish so that Fish removes it after 30 s.
				fish.isGenerated = true;
				// Launch direction is forward, turned by a random yaw within ±angle degrees, with
				// a fixed upward part.
				Vector3 velo = Quaternion.AngleAxis (Random.Range (-angle, angle), Vector3.up) * transform.forward * 0.1f / 5f;
				velo.y = 0.05f;
				go.rigidbody.AddForce (velo, ForceMode.Impulse);
				Vector3 rnd = new Vector3 ();
				rnd.x = Random.Range (-5f, 5f);
				rnd.z = Random.Range (-5f, 5f);
				go.rigidbody.AddTorque (rnd, ForceMode.Impulse);
				pFishGen.particleSystem.Play ();
				// The gap before the next spawn is random but at least 0.5 s; with interval 3 it
				// lies between 0.5 and 3 s.
				timeNext = time + Mathf.Max (Random.value * interval, 0.5f);

				// The public fishCount is used up as fish spawn.
				fishCount--;
				if (fishCount <= 0) {
					state = EState.Sleep;
				}
			}
			break;

		case EState.Sleep:
			break;
		}
	}
}
