/*
 * Global references: sea is assigned by Sea.Awake, and each cache creates its prefab on first use.
 */
using UnityEngine;

// オブジェクトから取ってくる
public static class Objs {
	public static Sea sea;
	
	public static ObjCache2<Pen> pen = new ObjCache2<Pen>("Pen");
	
	public static ObjCache2<SE> se = new ObjCache2<SE>("SE");
	public static ObjCache2<BGM> bgm = new ObjCache2<BGM>("BGM");
	public static ObjCache2<AdBannerObserver> admob = new ObjCache2<AdBannerObserver>("AdMob");
}
