// A stand-in for the Unity engine: only the members that src/ calls and the host sets. No physics,
// rendering or sound; the host calls the scripts' messages through GameObject.SendMessage.
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {
	public record struct Vector2 (float x, float y);

	public record struct Vector3 (float x, float y, float z) {
		public static Vector3 zero => new(0, 0, 0);
		public static Vector3 up => new(0, 1, 0);
		public static Vector3 down => new(0, -1, 0);
		public static Vector3 right => new(1, 0, 0);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public record struct Quaternion (N.Quaternion q) {
		public static Quaternion identity => new(N.Quaternion.Identity);
		public static Quaternion operator * (Quaternion a, Quaternion b) => new(a.q * b.q);
		public static Vector3 operator * (Quaternion a, Vector3 v) {
			var r = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), a.q);
			return new Vector3(r.X, r.Y, r.Z);
		}
		public static Quaternion Inverse (Quaternion a) => new(N.Quaternion.Inverse(a.q));

		// Turns (0, 0, 1) onto forward, keeping up where it can; straight up or down keeps the x axis.
		public static Quaternion LookRotation (Vector3 forward) {
			var z = N.Vector3.Normalize(new N.Vector3(forward.x, forward.y, forward.z));
			var x = N.Vector3.Cross(N.Vector3.UnitY, z);
			x = x.LengthSquared() < 1e-12f ? N.Vector3.UnitX : N.Vector3.Normalize(x);
			var y = N.Vector3.Cross(z, x);
			return new(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
		}

		// t is clamped to 0..1 and the result is a unit quaternion; toward an all-zero b, a stays.
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			var r = N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1));
			return r.LengthSquared() < 1e-12f ? a : new(N.Quaternion.Normalize(r));
		}
	}

	public record struct Rect (float x, float y, float width, float height);

	public record struct Color (float r, float g, float b, float a = 1);

	public enum KeyCode { None, Space, DownArrow }

	public class GameObject {
		public string tag;
		public Transform transform;
		readonly List<Component> components = new();

		public GameObject () {
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () where T : Component => components.OfType<T>().FirstOrDefault();

		// Calls the method, private or public, on each component that has it.
		public void SendMessage (string methodName, object value = null) {
			foreach (var c in components) {
				var m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component { }

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Quaternion localRotation { get => rotation; set => rotation = value; }
		public Vector3 localScale = new(1, 1, 1);
	}

	public class Rigidbody : Component {
		public bool useGravity = true;
		public bool isKinematic;
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class Material {
		public Color color = new(1, 1, 1);
	}

	public class Renderer : Component {
		public Material material = new();
	}

	public class GUITexture : Component {
		public Rect pixelInset;
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class AudioClip {
		public string name;
	}

	// No sound device: each clip played is recorded in Played.
	public static class AudioSource {
		public static readonly List<AudioClip> Played = new();

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) {
			Played.Add(clip);
		}
	}

	// A perspective camera with a 60-degree vertical field of view over the screen; z is the depth along the view.
	public class Camera : Component {
		public static Camera main;

		static float Focal => Screen.height / 2f / MathF.Tan(MathF.PI / 6);

		public Vector3 WorldToScreenPoint (Vector3 position) {
			var p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new(Screen.width / 2f + p.x / p.z * Focal, Screen.height / 2f + p.y / p.z * Focal, p.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 position) {
			var p = new Vector3((position.x - Screen.width / 2f) * position.z / Focal, (position.y - Screen.height / 2f) * position.z / Focal, position.z);
			return transform.position + transform.rotation * p;
		}
	}

	public static class Screen {
		public static int width, height;
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Input {
		public static Vector3 mousePosition;
		public static KeyCode keyDown;

		public static bool GetKeyDown (KeyCode key) => key == keyDown;
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine(message);
	}

	// Kept as key<TAB>value lines in the file at path, so that a save survives a restart.
	public static class PlayerPrefs {
		public static string path = "prefs.txt";

		static Dictionary<string, string> Read () => File.Exists(path) ? File.ReadLines(path).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]) : new();

		public static bool HasKey (string key) => Read().ContainsKey(key);

		public static string GetString (string key) => Read().GetValueOrDefault(key, "");

		public static int GetInt (string key) {
			int.TryParse(GetString(key), out var value);
			return value;
		}

		public static void SetString (string key, string value) {
			var prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(path, prefs.Select(p => p.Key + "\t" + p.Value));
		}

		public static void SetInt (string key, int value) => SetString(key, value.ToString());
	}

	public class SerializeField : Attribute { }

	public class ExecuteInEditMode : Attribute { }

	public class RequireComponent : Attribute {
		public RequireComponent (Type type) { }
	}
}
