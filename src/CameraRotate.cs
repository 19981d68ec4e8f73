/*
 * Holds one static bool, ObjRotateF, which all code shares and which starts false.
 */
using UnityEngine;

public class CameraRotate : MonoBehaviour {
	public static bool ObjRotateF;
}
