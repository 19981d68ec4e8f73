/*
 * Exercises the scripts by sending them messages on small scenes and checking the values they
 * leave behind. Piece rebuilds the example's camera and a tagged piece, and resets the statics
 * that carry over between tests. Touch and Drag deliver trigger and mouse messages, and Body reads
 * back the state, colour and physics flags as one tuple. Parallel runs are off because Screen,
 * Input, Camera.main, PlayerPrefs.path and AudioSource.Played are static and each test rewrites
 * them.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Tests {
	// The scene as the example builds it: a camera 10 units back, a piece at y, Start called.
	static MouseMove Piece (float y = 0) {
		(Screen.width, Screen.height, Time.deltaTime, Input.keyDown) = (800, 1280, 0.1f, KeyCode.None);
		// Played accumulates across tests, and clearing it lets a test compare the exact sequence
		// of clips.
		AudioSource.Played.Clear();
		Camera.main = new GameObject().AddComponent<Camera>();
		Camera.main.transform.position = new Vector3(0, 0, -10);
		var piece = new GameObject { tag = "push" };
		piece.transform.position = new Vector3(0, y, 0);
		piece.AddComponent<Rigidbody>();
		piece.AddComponent<Collider>();
		piece.AddComponent<Renderer>();
		var move = piece.AddComponent<MouseMove>();
		(move.m_SePush, move.m_SeSuimen) = (new AudioClip(), new AudioClip());
		// Start must come before any other message, so the piece begins waiting as a kinematic
		// trigger without gravity.
		piece.SendMessage("Start");
		return move;
	}

	static void Touch (MouseMove move, string tag) {
		// Only the tag is set on this throwaway object.
		move.gameObject.SendMessage("OnTriggerEnter", new GameObject { tag = tag }.AddComponent<Collider>());
	}

	static void Drag (MouseMove move, float grabX, float byY) {
		// grabX shifts the press off the piece's centre. The z that WorldToScreenPoint returns is
		// the depth of 10 that ScreenToWorldPoint needs to map back.
		Input.mousePosition = Camera.main.WorldToScreenPoint(move.transform.position) + new Vector3(grabX, 0, 0);
		move.gameObject.SendMessage("OnMouseDown");
		Input.mousePosition += new Vector3(0, byY, 0);
		move.gameObject.SendMessage("OnMouseDrag");
	}

	// state, colour, isTrigger, isKinematic, useGravity
	static (int, Color, bool, bool, bool) Body (MouseMove move) => (move.m_state, move.GetComponent<Renderer>().material.color, move.GetComponent<Collider>().isTrigger, move.GetComponent<Rigidbody>().isKinematic, move.GetComponent<Rigidbody>().useGravity);

	[Fact]
	public void DragFollowsTheCursorKeepingDepthAndOffset () {
		var move = Piece();
		Drag(move, 30, -100);
		var p = move.transform.position;
		// Focal is 640 / tan 30° ≈ 1108.5, so -100 pixels at depth 10 is -100 × 10 / 1108.5 ≈
		// -0.902. x stays 0 because the 30-pixel grab offset is kept while dragging.
		Assert.Equal((0, -0.902, 0), (Math.Round(p.x, 3), Math.Round(p.y, 3), Math.Round(p.z, 3)));
		// While dragging, the piece is in state 1, red, and still a kinematic trigger with gravity
		// off.
		Assert.Equal((1, new Color(1, 0, 0), true, true, false), Body(move));
	}

	[Fact]
	public void DropHandsThePieceToPhysics () {
		var move = Piece();
		Drag(move, 0, 0);
		move.gameObject.SendMessage("OnMouseUp");
		Touch(move, "field");
		// Releasing onto the field gives state 2, white, a solid collider, and a non-kinematic
		// body with gravity on.
		Assert.Equal((2, new Color(1, 1, 1), false, false, true), Body(move));
	}

	[Fact]
	public void WaitingPieceIgnoresOverlapsAndDroppedPieceIgnoresTheMouse () {
		var move = Piece();
		Touch(move, "field");
		// A field overlap before any drag changes nothing.
		Assert.Equal((0, new Color(1, 1, 1), true, true, false), Body(move));
		Drag(move, 0, 0);
		Touch(move, "push");
		Drag(move, 0, 100);
		// After the drop, the second drag of 100 pixels up leaves the piece at the origin.
		Assert.Equal((2, new Color(1, 1, 1), false, false, true), Body(move));
		Assert.Equal(Vector3.zero, move.transform.position);
	}

	[Fact]
	public void SpaceTurnsThePieceTowardTheFirstTarget () {
		var move = Piece();
		var target = new System.Numerics.Quaternion(0.5f, 0.5f, -0.5f, 0.5f);
		// Taking the absolute dot product counts q and -q as the same rotation, and it reaches 1
		// only when the two rotations match.
		double Closeness () => Math.Abs(System.Numerics.Quaternion.Dot(move.transform.rotation.q, target));
		Input.keyDown = KeyCode.Space;
		move.gameObject.SendMessage("Update");
		Input.keyDown = KeyCode.None;
		// A single Space frame turns the piece only partway toward the target.
		Assert.InRange(Closeness(), 0.7, 0.9);
		for (int i = 0; i < 30; i++) {
			move.gameObject.SendMessage("Update");
		}
		// The turn keeps going on later frames without the key and ends within four decimals of
		// the target.
		Assert.Equal(1, Closeness(), 4);
	}

	[Fact]
	public void DeadzoneAndWaterSetStateAndPlayEachSoundOnce () {
		var move = Piece();
		move.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject { tag = "deadzone" } });
		move.transform.position = new Vector3(0, -5, 0);
		for (int i = 0; i < 3; i++) {
			move.gameObject.SendMessage("Update");
		}
		Assert.Equal(-1, move.m_state);
		// Over three frames, the push sound plays once and then the water sound plays once.
		Assert.Equal(new[] { move.m_SePush, move.m_SeSuimen }, AudioSource.Played);
	}

	[Fact]
	public void WaitingPieceAboveTheScreenSlidesDownAndShowsYellow () {
		var move = Piece(9);
		move.gameObject.SendMessage("Update");
		// The piece slides 0.2 in one frame at deltaTime 0.1, which is 2 units a second: 9 - 0.2 =
		// 8.8.
		Assert.Equal(8.8f, move.transform.position.y, 4);
		Assert.Equal(new Color(1, 1, 0), Body(move).Item2);
	}

	[Fact]
	public void PlaneFollowsPositionYAndSensesOnlyDroppedPieces () {
		var plane = new GameObject().AddComponent<PlaneCollsion>();
		GameMgr.PositionY = 1.5f;
		plane.gameObject.SendMessage("Update");
		Assert.Equal(new Vector3(0, 1.5f, 0), plane.transform.position);
		var (move, other) = (Piece(), Piece());
		bool Send (string message, int state, MouseMove piece) {
			piece.m_state = state;
			plane.gameObject.SendMessage(message, piece.GetComponent<Collider>());
			return PlaneCollsion.HitF;
		}
		// A held piece (state 1) entering does not set HitF, and a dropped one does. A held piece
		// leaving does not clear it.
		Assert.Equal((false, true, true, true), (Send("OnTriggerEnter", 1, move), Send("OnTriggerEnter", 2, move), Send("OnTriggerEnter", 2, other), Send("OnTriggerExit", 1, move)));
		// One of two dropped pieces leaving keeps HitF; the last one clears it.
		Assert.Equal((true, false), (Send("OnTriggerExit", 2, move), Send("OnTriggerExit", 2, other)));
	}

	[Fact]
	public void ProgressIsSavedAndLoadedAtStart () {
		// A separate file leaves the example's prefs.txt untouched, and deleting it makes Start
		// begin from nothing saved.
		PlayerPrefs.path = "test-prefs.txt";
		File.Delete(PlayerPrefs.path);
		var save = new GameObject().AddComponent<SaveData>();
		save.gameObject.SendMessage("Start");
		// On a fresh file, stage 0 already reads as cleared and stage 3 does not.
		Assert.Equal((true, false, 0), (save.GetClearStage(0), save.GetClearStage(3), SaveData.score));
		save.AddScore(5);
		save.SetClearStage(3);
		save.OnSave();
		// Zeroing the static score shows that the second Start really reloads it.
		SaveData.score = 0;
		new GameObject().AddComponent<SaveData>().gameObject.SendMessage("Start");
		Assert.Equal((true, true, 5), (save.GetClearStage(0), save.GetClearStage(3), SaveData.score));
	}

	[Fact]
	public void PlayPlaysTheClip () {
		var se = new GameObject().AddComponent<SE>();
		se.m_Se = new AudioClip();
		AudioSource.Played.Clear();
		se.Play();
		Assert.Equal(new[] { se.m_Se }, AudioSource.Played);
	}

	[Fact]
	public void ScaleUIScalesByTheScreen () {
		(Screen.width, Screen.height) = (400, 640);
		var ui = new GameObject().AddComponent<ScaleUI>();
		ui.gameObject.SendMessage("Start");
		Assert.Equal(new Vector3(0.5f, 0.5f, 1), ui.transform.localScale);
	}

	[Fact]
	public void GUITextureInsetIsTheComponentsOwnScaledEachFrame () {
		(Screen.width, Screen.height) = (400, 640);
		var gui = new GameObject().AddComponent<GUITexture>();
		gui.pixelInset = new Rect(10, 20, 100, 200);
		gui.gameObject.AddComponent<NotPixelperfectGUITexture>();
		// After two Updates the inset is halved once, not quartered, so each frame scales the
		// inset the component had at Start.
		foreach (var message in new[] { "Start", "Update", "Update" }) {
			gui.gameObject.SendMessage(message);
		}
		Assert.Equal(new Rect(5, 10, 50, 100), gui.pixelInset);
	}
}
