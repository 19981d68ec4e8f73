using System.Collections.Generic;
using UnityEngine;

public class PlaneCollsion : MonoBehaviour {

	public static bool HitF = false;
	HashSet<Collider> m_inside = new HashSet<Collider>();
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
		// Only dropped pieces (state 2) count. HitF stays set while any of them is still inside.
		if (col.gameObject.tag == "push") {
			int state = col.GetComponent <MouseMove> ().m_state;
			if(state == 2){
				//アタリ
				Debug.Log("enter");
				m_inside.Add(col);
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
				m_inside.Remove(col);
				HitF=m_inside.Count > 0;
			}
		}
	}

}
