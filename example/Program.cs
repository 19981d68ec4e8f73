// Does the engine's part: builds the objects, calls Start, then drives frames and the mouse and trigger
// messages, printing what the scripts computed.
using UnityEngine;

(Screen.width, Screen.height, Time.deltaTime) = (800, 1280, 0.1f);
// The camera sits 10 units back with no rotation, so a point at z 0 has depth 10. There, one pixel
// spans 10 / Focal ≈ 10 / 1108.5 ≈ 0.009 world units.
Camera.main = new GameObject().AddComponent<Camera>();
Camera.main.transform.position = new Vector3(0, 0, -10);
var field = new GameObject { tag = "field" }.AddComponent<Collider>();
var piece = new GameObject { tag = "push" };
piece.transform.position = new Vector3(0, 9, 0);
piece.AddComponent<Rigidbody>();
piece.AddComponent<Collider>();
var material = piece.AddComponent<Renderer>().material;
var move = piece.AddComponent<MouseMove>();
move.m_SePush = new AudioClip { name = "push" };
move.m_SeSuimen = new AudioClip { name = "water" };
var plane = new GameObject().AddComponent<PlaneCollsion>();
plane.gameObject.AddComponent<Collider>().isTrigger = true;
var save = new GameObject().AddComponent<SaveData>();
var se = new GameObject().AddComponent<SE>();
se.m_Se = new AudioClip { name = "se" };
var ui = new GameObject().AddComponent<ScaleUI>();
var gui = new GameObject().AddComponent<GUITexture>();
gui.pixelInset = new Rect(10, 20, 400, 100);
gui.gameObject.AddComponent<NotPixelperfectGUITexture>();
// Each entry is on its own object, and SendMessage reaches every component on that object. So
// gui's entry also delivers each message to the NotPixelperfectGUITexture added beside it.
Component[] all = { move, plane, save, se, ui, gui };
void Send (string message) {
	foreach (var c in all) {
		c.gameObject.SendMessage(message);
	}
}
void Frame (string step) {
	Send("Update");
	Console.WriteLine($"{step}: state {move.m_state}, {piece.transform.position}, {material.color}, {piece.transform.rotation}");
}

// Start has to come first, because it reads the score and stage flags back from prefs.txt. The
// loaded line therefore depends on what earlier runs saved.
Send("Start");
Console.WriteLine($"loaded: score {SaveData.score}, stage 1 cleared {save.GetClearStage(1)}; scale {ui.transform.localScale}");
Frame("waiting above the screen");
// Pressing exactly on the piece's screen point gives a zero grab offset. The z returned is the
// depth of 10 that the drag maps back through.
Input.mousePosition = Camera.main.WorldToScreenPoint(piece.transform.position);
piece.SendMessage("OnMouseDown");
// At depth 10, 300 pixels come to about 300 × 10 / 1108.5 ≈ 2.7 world units down.
Input.mousePosition += new Vector3(0, -300, 0);
piece.SendMessage("OnMouseDrag");
Frame("dragged down 300 pixels");
// GetKeyDown matches only while keyDown holds the key, so resetting it afterwards limits the press
// to this one frame.
Input.keyDown = KeyCode.Space;
Frame("Space");
Input.keyDown = KeyCode.None;
piece.SendMessage("OnMouseUp");
piece.SendMessage("OnTriggerEnter", field);
// This is set before the frame, so the plane's Update moves the plane to y 1.5.
GameMgr.PositionY = 1.5f;
Frame("released onto the field, plane at 1.5");
// The piece has been released onto the field, so the plane sees a dropped piece and sets HitF.
plane.gameObject.SendMessage("OnTriggerEnter", piece.GetComponent<Collider>());
Console.WriteLine($"plane {plane.transform.position}, HitF {PlaneCollsion.HitF}");
piece.SendMessage("OnCollisionEnter", new Collision { gameObject = field.gameObject });
piece.transform.position = new Vector3(0, -5, 0);
Frame("in the water");
Frame("still in the water");
se.Play();
Screen.width = 400;
Frame("screen 400 wide");
// Played lists every clip in the order it was played, including repeats.
Console.WriteLine($"sounds: {string.Join(", ", AudioSource.Played.Select(c => c.name))}; inset {gui.pixelInset}");
save.AddScore(100);
save.SetClearStage(1);
// Writing prefs.txt here is what the next run's Start reads back.
save.OnSave();
Console.WriteLine($"saved: score {SaveData.score}, stage 1 cleared {save.GetClearStage(1)}");
