/*
 * Runs SeqEvent steps in order: each step gets Enter once, then Loop every frame, then Exit once
 * it is disabled or its Time has passed. Step delegates may call Exit, Again or Skip to end,
 * repeat or jump.
 */
using UnityEngine;
using System.Collections.Generic;

delegate void del();
class SeqEvent {
	/// <summary>
	/// Default duration is 10 seconds.
	/// </summary>
	public float Time = 10;
	public del Enter;
	public del Loop;
	public del Exit;
	public bool enable;
	public bool enterDone;

	public void Reset(){
		enable = true;
		enterDone = false;
	}
	
	public void Tick(){
		if( !enterDone ){
			enterDone = true;
			if( Enter!=null )	Enter();
		}
		if( Loop!=null )	Loop();
	}

	public void DoExit(){
		if( Exit!=null )	Exit();
	}
}

class Sequence {
	List<SeqEvent> events = new List<SeqEvent>();
	public bool enable;
	int idx;
	float t;
	
	public void Add(SeqEvent ev){
		events.Add(ev);
	}

	public void Start(){
		idx = 0;
		enable = true;
		t = 0;
		foreach( SeqEvent ev in events ){
			ev.Reset();
		}
	}
	
	public void Stop(){
		enable = false;
	}
	
	public void Exit(){
		events[idx].enable = false;
	}
	
	public void Again(){
		events[idx].Reset();
	}
	
	public void Skip(int n){
		idx += n;
	}
	
	public void Update(){
		if( !enable )	return;
		if( idx>=events.Count )	return;

		t += Time.deltaTime;
		float time = events[idx].Time;
		
		if( !events[idx].enable || time<=t ){
			events[idx].DoExit();
			if( !enable )	return;

			// After Again, enterDone is false, so the same step runs again from Enter.
			if( events[idx].enterDone ){
				idx ++;
				if( idx>=events.Count ){
					enable = false;
					return;
				}
			}
			t = 0;
		}
		events[idx].Tick();
	}
}
