using UnityEngine;

public class PlaneCollsion : MonoBehaviour {

	public static bool HitF = false;
	void Start () {

	}
	
	/// <summary>
	/// Follows GameMgr.PositionY every frame while staying at x = 0 and z = 0.
	/// </summary>
	void Update () {
		Vector3 pos = Vector3.zero;
		pos.y = GameMgr.PositionY;
		transform.position = pos;
	}

	private void OnTriggerEnter(Collider col) {
		// Only dropped pieces (state 2) count. Any such exit clears HitF even if another piece is
		// still inside.
		if (col.gameObject.tag == "push") {
			int state = col.GetComponent <MouseMove> ().m_state;
			if(state == 2){
				//アタリ
				Debug.Log("enter");
				HitF=true;
			}
		}
	}

	void OnTriggerExit(Collider col){
		if (col.gameObject.tag == "push") {
			int state = col.GetComponent <MouseMove> ().m_state;
			if(state == 2){
				//アタリ
				Debug.Log("exit");
				HitF=false;
			}
		}
	}

}
