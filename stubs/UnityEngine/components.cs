// Stand-in for the Unity engine (it can't run here): the built-in components and assets that src/
// uses. Nothing is drawn and no sound device is used: the host prints what they hold.
using System;

namespace UnityEngine {

	public class Camera : Component {
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
	}

	public class Material : Object {
	}

	public class Skybox : Component {
		public Material material;
	}

	public class TextMesh : Component {
		public string text;
	}

	public class GUIText : Component {
		public string text;
		public Vector2 pixelOffset;
		public int fontSize;
	}

	public class GUITexture : Component {
		public Rect pixelInset;
	}

	public class Animator : Component {
		/// <summary>
		/// The state last played.
		/// </summary>
		public string state;

		public void Play (string stateName) {
			state = stateName;
		}
	}

	public class Collision2D {
	}

	/// <summary>
	/// An axis-aligned box around the object's position.
	/// </summary>
	public class BoxCollider2D : Component {
		public Vector2 size = new Vector2(1f, 1f);

		internal bool Overlaps (BoxCollider2D other) {
			Vector3 a = transform.position;
			Vector3 b = other.transform.position;
			return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
		}
	}

	public class AudioClip : Object {
	}

	/// <summary>
	/// Playing prints the clip's name as a line.
	/// </summary>
	public class AudioSource : Component {
		public AudioClip clip;

		public void Play () {
			Console.WriteLine("sound " + clip.name);
		}
	}
}
