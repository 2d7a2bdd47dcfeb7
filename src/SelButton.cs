using UnityEngine;

public class SelButton : MonoBehaviour
{
	public int stage = 0;
	public bool select = false;
	private CtrlMenu ctrlMenu;
	public bool enable = true;
	
	// Use this for initialization
	void Start ()
	{
		// Requires a scene object named CtrlMenu with a CtrlMenu component.
		ctrlMenu = GameObject.Find("CtrlMenu").GetComponent<CtrlMenu>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		Color col = renderer.material.color;
		// Enabled hides the overlay (alpha 0); disabled shows it half transparent (alpha 0.5).
		if (enable)
		{
			col.a = 0f;
		} else {
			col.a = 0.5f;
		}
		renderer.material.color = col;		
	}
	
	//オブジェクトをクリックした時に呼び出されるメソッド
	void OnMouseDown()
	{
		if (enable)
		{
			ctrlMenu.Select(stage);
		}
	}
	
}
