using UnityEngine;

public class ScaleUI : MonoBehaviour {



	public Vector2 screenSize = new Vector2(800, 1280); //解像度
	// Use this for initialization
	void Start () {
		// Computed only at start, so later resolution changes are ignored. For example, 1600x2560
		// gives scale 2, 2.
		float scaleW = Screen.width / screenSize.x; //現在の横解像度の値を取得。
		float scaleH = Screen.height / screenSize.y; //現在の縦解像度の値を取得。
		
		transform.localScale = new Vector3 (scaleW, scaleH, 1);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
