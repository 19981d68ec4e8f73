/*
 * Plays m_Se at this object's position whenever Play is called.
 */
using UnityEngine;

public class SE : MonoBehaviour {
	public AudioClip m_Se;


	void Start () {
	
	}
	
	void Update () {
	
	}
	public void Play(){

		AudioSource.PlayClipAtPoint (m_Se, transform.position);
	}
}
