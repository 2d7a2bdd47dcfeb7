/*
 * Shows the Pen's effects: a shadow under it, fish particles with a count label, a magnet capsule
 * with a scrolling texture, and a splash with bubbles on diving. Pen calls the public methods;
 * Update scrolls the magnet texture, follows the dive while Diving and keeps the shadow under the
 * body. Awake finds the children by name.
 */
using UnityEngine;

public class PenEfx : MonoBehaviour {
	enum EState{
		Playing,
		Diving,
	}
	
	GameObject shadow;
	GameObject bubble;
	GameObject capsule;
	GameObject pSplash;
	GameObject pBubble;
	GameObject pFish;
	GameObject pSparkle;
	TextMesh dispFish;
	EState state;
	float time;
	bool magnet;

	public Texture magnetTextureRed;
	public Texture magnetTextureBlue;
	
	void Awake(){
		shadow = transform.FindChild("Shadow").gameObject;
		pFish = transform.FindChild("ParticleFish").gameObject;
		pSparkle = transform.FindChild("ParticleSparkle").gameObject;
		capsule = transform.FindChild("Capsule").gameObject;
		dispFish = GetComponentInChildren<TextMesh>();
		
		bubble = transform.FindChild("Bubble").gameObject;
		pSplash = transform.FindChild("ParticleSplash").gameObject;
		pBubble = transform.FindChild("ParticleBubble").gameObject;
	}

	/// <summary>
	/// Clears only the dive effects; magnet and fish state are left as they are.
	/// </summary>
	public void Reset(){
		bubble.renderer.enabled = false;
		pBubble.particleSystem.Stop();
		state = EState.Playing;
	}
	
	void Update () {
		if(magnet){
			Vector2 uv = capsule.renderer.material.mainTextureOffset;
			// Scrolls one texture unit per second.
			uv.y -= Time.deltaTime*1;
			capsule.renderer.material.mainTextureOffset = uv;
		}
		
		switch(state){
		case EState.Playing:
			break;
			
		case EState.Diving:
			DiveUpdate();
			break;
		}
		
		UpdateShadow();
		// The count label shows only while fish particles play.
		dispFish.renderer.enabled = pFish.particleSystem.isPlaying;
	}
	
	void UpdateShadow(){
		Vector3 v = transform.position;
		// Pinned just above y 0 under the Pen and laid flat.
		v.y = 0.01f;
		shadow.transform.position = v;
		shadow.transform.eulerAngles = new Vector3(90,0,0);
		
		float sy = transform.position.y;
		// Fades with height: at y 0.5 alpha is 0.65, it reaches 0 above about 1.43, and is forced
		// to 0 at or below 0.15.
		float alpha = 1-0.7f * sy;
		if( sy <= 0.15 )	alpha = 0;
		if( alpha<0 )	alpha = 0;
		Color c = shadow.renderer.material.color;
		c.a = alpha;
		shadow.renderer.material.color = c;
	}
	
	public void MagnetStart(bool blue){
		capsule.renderer.enabled = true;
		magnet = true;
		pSparkle.transform.position = transform.position;
		pSparkle.particleSystem.Play();
		if( blue ){
			capsule.renderer.material.SetTexture("_MainTex",magnetTextureBlue);
		}else{
			capsule.renderer.material.SetTexture("_MainTex",magnetTextureRed);
		}
	}
	
	public void MagnetEnd(){
		capsule.renderer.enabled = false;
		magnet = false;
	}
	
	public void Fish(int cnt){
		Objs.se.Instance.Play(SE.EClips.Fish);
		
		pFish.particleSystem.Play();
		dispFish.text = cnt.ToString();
	}
	
	public void Down(){
		Objs.se.Instance.Play(SE.EClips.Down);
		
		// Going down also ends any magnet effect.
		MagnetEnd();
	}
	
	public void Dive(){
		Objs.se.Instance.Play(SE.EClips.Splash);
		
		Vector3 v = transform.position;
		// Effects sit at y -0.19 below the Pen; DiveUpdate repeats this each frame so they follow
		// it.
		v.y = -0.19f;
		pSplash.transform.position = v;
		pSplash.transform.eulerAngles = new Vector3(270,0,0);
		bubble.transform.position = v;
		bubble.transform.eulerAngles = new Vector3(90,0,0);
		pBubble.transform.position = v;
		pBubble.transform.eulerAngles = new Vector3(270,0,0);
		
		bubble.renderer.enabled = true;
		pSplash.particleSystem.Play();
		pBubble.particleSystem.Play();
		state = EState.Diving;
		time = 0;
	}
	
	void DiveUpdate(){
		Vector3 v = transform.position;
		v.y = -0.19f;
		pSplash.transform.position = v;
		pSplash.transform.eulerAngles = new Vector3(270,0,0);
		bubble.transform.position = v;
		bubble.transform.eulerAngles = new Vector3(90,0,0);
		pBubble.transform.position = v;
		pBubble.transform.eulerAngles = new Vector3(270,0,0);
		
		time += Time.deltaTime;
		float s = 0.3f - 0.3f*time;
		// Bubble scale grows from 0.5 by 0.3 per second, e.g. 0.8 after 1 s.
		float ss = 0.5f + 0.3f * time;
		if( s<0.02f )	s = 0.02f;
		bubble.transform.localScale = new Vector3(ss,ss,1);
	}
}
