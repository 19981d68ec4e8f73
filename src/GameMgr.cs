/*
 * Holds one static float, PositionY, which a plane's Update copies into its y position.
 */
using UnityEngine;

public class GameMgr : MonoBehaviour {
	public static float PositionY;
}
