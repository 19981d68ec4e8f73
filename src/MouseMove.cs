/*
 * A draggable piece that starts frozen in the air and falls under physics once dropped onto
 * something. m_state tracks its stage: 0 untouched, 1 grabbed, 2 dropped onto a "field" or "push"
 * object, -1 after touching a "deadzone". OnMouseDown and OnMouseDrag make the collider a trigger
 * and move the piece at a fixed screen depth. OnTriggerEnter switches gravity on. Update tints the
 * piece, nudges it back down into view and rotates it toward TargetRotation until it is dropped.
 */
using UnityEngine;

public class MouseMove : MonoBehaviour {
    private Vector3 screenPoint;
    private Vector3 offset;
	public bool IsDrag = false;

	/// <summary>
	/// Update eases toward this while m_state is 0 or 1; only OnRotate and the down-arrow key set
	/// it.
	/// </summary>
	private Quaternion TargetRotation;


	public AudioClip m_SePush;
	public AudioClip m_SeSuimen;

	public int m_state;
	private int RotateIndex;
	/// <summary>
	/// Latches the first "field" or "push" contact so the switch to physics happens once.
	/// </summary>
	bool atariF;
	/// <summary>
	/// Keeps the falling sound to a single play.
	/// </summary>
	bool fallSeF;

    void Start() {
		transform.GetComponent<Rigidbody>().useGravity = false;
		transform.GetComponent<Rigidbody>().isKinematic = true;
		GetComponent<Collider>().isTrigger = true;

		m_state = 0;

		atariF = false;
    }

	void OnTriggerEnter(Collider col){
		// In state 0 the piece has never been grabbed, so contacts are ignored.
		if (m_state == 0) {
			return;
		}

		if (atariF == true) {
			return;
		}

		if (col.gameObject.tag == "field" || col.gameObject.tag=="push") {
			transform.GetComponent<Rigidbody>().useGravity = true;
			GetComponent<Collider>().isTrigger = false;
			transform.GetComponent<Rigidbody>().isKinematic = false;
			m_state = 2;	
			atariF = true;

		}
		// Runs for any tag once the piece has been grabbed: the colour resets to white and the
		// drag ends.
		if (GetComponent<Collider> ().GetComponent<Renderer> () != null) {
			GetComponent<Collider> ().GetComponent<Renderer> ().material.color = new Color (1, 1, 1);
		}
		IsDrag = false;
		if (col.gameObject.tag == "deadzone") {
			m_state = -1;
		}
	}

	void OnRotate(){
		Quaternion rot = Camera.main.transform.rotation;
		// RotateIndex cycles 1, 2, 0 and so on. The first call gives 1.
		RotateIndex += 1;
		RotateIndex %= 3;
		
		switch (RotateIndex) {
		case 0:
			TargetRotation = rot;
			break;
		case 1:
			TargetRotation = rot;
			TargetRotation *= Quaternion.LookRotation (Vector3.right);
			TargetRotation *= Quaternion.LookRotation (Vector3.down);
			break;
		case 2:
			TargetRotation = rot;
			TargetRotation *= Quaternion.LookRotation (Vector3.up);
			break;
		}
	}

	void OnCollisionEnter(Collision col) {
		AudioSource.PlayClipAtPoint (m_SePush, transform.position);
		if (col.gameObject.tag == "deadzone") {
			m_state = -1;
		}
	}

	void Update() {
		if ( !fallSeF&&transform.position.y < -4.0f) {
			AudioSource.PlayClipAtPoint(m_SeSuimen, transform.position);
			fallSeF = true;
		}

		if (IsDrag == true) {
			if (GetComponent<Collider> ().GetComponent<Renderer> () != null) {
				GetComponent<Collider> ().GetComponent<Renderer> ().material.color = new Color (1.0f, 0, 0);
			}

		} else if (transform.GetComponent<Rigidbody>().useGravity == false) {
			if (GetComponent<Collider> ().GetComponent<Renderer> () != null) {
				GetComponent<Collider> ().GetComponent<Renderer> ().material.color = new Color (1.0f, 1.0f, 0);
			}
		}

		//画面外に行ったら戻してあげる　　
		if(transform.GetComponent<Rigidbody>().useGravity == false&&IsDrag==false){//落下ちうじゃないなら	
			// If the piece sits above the top of the screen, it drifts down 2 units per second
			// until it is back in view.
			Vector3 pos = Camera.main.WorldToScreenPoint(transform.position);	
			if( pos.y > Screen.height){
				Vector3 ObjPos = transform.position;
				ObjPos.y  -= Time.deltaTime*2;
				transform.position = ObjPos;

			}	
		}	

		if (m_state == 0 || m_state == 1) {
			// The static flag is cleared by the first piece whose Update sees it, so only that
			// piece rotates for it.
			if (CameraRotate.ObjRotateF == true) {
				OnRotate ();
				CameraRotate.ObjRotateF = false;
			}

			if (Input.GetKeyDown (KeyCode.Space)) {
				OnRotate ();
			}
			if (Input.GetKeyDown (KeyCode.DownArrow)) {
				TargetRotation = Camera.main.transform.rotation;
				TargetRotation *= Quaternion.LookRotation (Vector3.down);
			}
			// t = deltaTime*4 eases the turn. At 60 fps t is about 0.067, so each frame covers
			// roughly 7% of the remaining angle.
			transform.localRotation = Quaternion.Slerp (transform.rotation, TargetRotation, Time.deltaTime *4);		
		}
	}

    private void OnMouseUp() {
		IsDrag = false;
		// Gravity stays off and the collider stays a trigger, so the piece hangs in the air until
		// a "field" or "push" contact turns physics on.
		transform.GetComponent<Rigidbody>().isKinematic = false;

    }

    private void OnMouseDown() {
		// A dropped piece cannot be grabbed again.
		if (m_state == 2) {
			return;
		}

		if (GetComponent <Collider> ().GetComponent<Renderer>() != null) {
			GetComponent <Collider>  ().GetComponent<Renderer>().material.color = new Color(1.0f, 0, 0);
		}
		m_state = 1;
		IsDrag = true;
		GetComponent<Collider> ().isTrigger = true;
		transform.GetComponent<Rigidbody> ().isKinematic = true;
		transform.GetComponent<Rigidbody>().useGravity = false;
		screenPoint = Camera.main.WorldToScreenPoint(transform.position);
		// Keeps the grab point under the cursor so the piece does not jump to the cursor position.
		offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,screenPoint.z));
	}

    private void OnMouseDrag() {

		if (m_state == 2) {
			return;
		}

		if (GetComponent<Collider> ().GetComponent<Renderer>() != null) {
			GetComponent<Collider>().GetComponent<Renderer>().material.color = new Color(1.0f, 0, 0);
		}
		
		IsDrag = true;
		m_state = 1;
		GetComponent<Collider> ().isTrigger = true;
		transform.GetComponent<Rigidbody>().useGravity = false;
		transform.GetComponent<Rigidbody>().isKinematic = true;

		// Reuses the depth saved in OnMouseDown, so the drag stays in one plane facing the camera.
		Vector3 cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);

        Vector3 cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;

        transform.position = cursorPosition;

    }
}
