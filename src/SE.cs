/*
 * Plays a clip by index: each EClips value picks the child AudioSource at that position, so child
 * order must match the enum.
 */
using UnityEngine;

public class SE : MonoBehaviour {
	public enum EClips{
		Down,
		Fish,
		Jump,
		Splash,
		Magnet,
		Start,
		Ready,
		Goal,
		Sweep,
		FishCnt,
		Hit,
		Clear,
		Coin,
		HiScore,
	}
	
	private AudioSource[] srcs;

	void Awake () {
		srcs = GetComponentsInChildren<AudioSource>();
	}
	void Update () {
	}
	
	public void Play(EClips clip){
		srcs[(int)clip].Play();
	}
	
	public void Stop(EClips clip){
		srcs[(int)clip].Stop();
	}
	
}
