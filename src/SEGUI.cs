using UnityEngine;

public class SEGUI : MonoBehaviour {
	public enum EClips {
		BtnClick,
		BgmMenu,
		Select
	}

	AudioSource[] srcs;

	// Use this for initialization
	void Start () {
		srcs = GetComponentsInChildren<AudioSource> ();
		Play (EClips.BgmMenu);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Play(EClips clip) {
		// Enum values index child AudioSources in hierarchy order, so children must stay in EClips
		// order.
		srcs [(int)clip].Play ();
	}

	public void Stop(EClips clip) {
		srcs [(int)clip].Stop ();
	}
}
