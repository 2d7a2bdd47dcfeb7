/*
 * Plays one background track at a time from the child AudioSources. EClips values index those
 * children, and whichever source played last is stopped before another one starts.
 */
using UnityEngine;

public class BGM : MonoBehaviour {
	public enum EClips {
		BGM1,
		PercLoop
	}

	/// <summary>
	/// Indexed by (int)EClips, so the order of the child AudioSources must match the enum order.
	/// </summary>
	AudioSource[] srcs;

	AudioSource defaultSrc;
	AudioSource curSrc;

	// Use this for initialization
	void Awake () {
		srcs = GetComponentsInChildren<AudioSource> ();
		SetDefault (EClips.BGM1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetDefault(EClips clip) {
		defaultSrc = srcs [(int)clip];
	}

	public void PlayDefault() {
		if (curSrc != null) {
			curSrc.Stop ();
		}
		curSrc = defaultSrc;
		curSrc.Play ();
	}

	public void Play(EClips clip) {
		if (curSrc != null) {
			curSrc.Stop ();
		}
		curSrc = srcs [(int)clip];
		curSrc.Play ();
	}

	public void Stop() {
		if (curSrc != null) {
			curSrc.Stop ();
		}
	}
}
