/*
 * Lazily loads a prefab from Resources by name, instantiates it once, keeps it across scene loads
 * and caches its T component.
 */
using UnityEngine;

// コンポーネントを取る
public class ObjCache2<T> where T:Component {
	private string name;
	private T cache;
	
	public ObjCache2(string n){
		name = n;
	}
	
	public T Instance{
		get {
			PreLoad();
			return cache;
		}
	}
	
	public void PreLoad(){
		// Casting uses Unity's equality, so a destroyed object also counts as null and is
		// recreated.
		if( (Object)cache==null ){
			Debug.Log(name+" (null) "+cache);
			Object t = Resources.Load(name);
			GameObject o = (GameObject)Object.Instantiate(t,new Vector3(0,1.5f,0),Quaternion.identity);
			cache = o.GetComponent<T>();
			Object.DontDestroyOnLoad(o);
		}
	}
}
