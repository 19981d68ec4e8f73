/*
 * Keeps a GUITexture's pixelInset proportional to the screen, also in the editor. The stored inset
 * is laid out for screenSize, and every frame it is scaled per axis. For example, with a 400-wide
 * screen scaleW is 0.5, so x 100 becomes 50. An all-zero stored inset is first replaced by the
 * component's own value.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
[ExecuteInEditMode]
public class NotPixelperfectGUITexture : MonoBehaviour {
	[SerializeField]private Rect pixelInset; //インスペクターから設定された値。
	[SerializeField]private Vector2 screenSize = new Vector2(800, 1280); //解像度

	/// <summary>
	/// 開始メソッド
	/// </summary>
	void Start () {
		if (pixelInset.Equals(new Rect(0, 0, 0, 0))) { //pixelInsetが初期化されいない場合
			pixelInset = GetComponent<GUITexture>().pixelInset; //コンポーネント記載の値を入力。
		}
	}

	/// <summary>
	/// 更新メソッド
	/// </summary>
	void Update () {
		float scaleW = Screen.width / screenSize.x; //現在の横解像度の値を取得。
		float scaleH = Screen.height / screenSize.y; //現在の縦解像度の値を取得。

		GetComponent<GUITexture>().pixelInset = new Rect(pixelInset.x * scaleW, pixelInset.y * scaleH, pixelInset.width * scaleW, pixelInset.height * scaleH); //解像度の値からPixelInsetの値を決定する。
	}
}
