// Stand-in for the Unity engine's built-in components and assets (UnityEngine.Rigidbody,
// BoxCollider, Renderer, Material, AudioSource, Camera, particles, TextMesh, Mesh) and a plain
// 2D physics (Physics): boxes in x and y, no rendering and no real audio.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			offsets = new Dictionary<string, Vector2>(source.offsets);
			scales = new Dictionary<string, Vector2>(source.scales);
		}

		public void SetTextureOffset(string property, Vector2 offset) => offsets[property] = offset;
		public void SetTextureScale(string property, Vector2 scale) => scales[property] = scale;
	}

	/// <summary>Each renderer gets its own copy of its material the first time it is read, as in Unity.</summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		[NonSerialized] bool instanced;

		public Material material
		{
			get
			{
				if (!instanced) { sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial); instanced = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; instanced = false; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		public float startWidth, endWidth;

		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public class Mesh : Object
	{
		Vector3[] points = new Vector3[4];

		public Vector3[] vertices { get { return (Vector3[])points.Clone(); } set { points = (Vector3[])value.Clone(); } }

		/// <summary>
		/// Does nothing in this stub, while Unity's RecalculateBounds recomputes the mesh's
		/// bounding volume from its vertices.
		/// </summary>
		public void RecalculateBounds() { }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		[NonSerialized] bool instanced;

		public Mesh mesh
		{
			get
			{
				if (!instanced) { var m = new Mesh(); if (sharedMesh != null) m.vertices = sharedMesh.vertices; sharedMesh = m; instanced = true; }
				return sharedMesh;
			}
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class ParticleEmitter : Behaviour
	{
		public bool emit = true;
		public float simulated;

		/// <summary>
		/// This only adds the seconds to a counter; Unity's Simulate advances the emitter's
		/// particles by that time.
		/// </summary>
		public void Simulate(float seconds) => simulated += seconds;
	}

	public class ParticleAnimator : Component
	{
		public Color[] colors = new Color[5];

		public Color[] colorAnimation { get { return (Color[])colors.Clone(); } set { colors = (Color[])value.Clone(); } }
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	public static class AudioListener
	{
		public static float volume = 1;
		public static bool pause;
	}

	/// <summary>Keeps its state; while playing (and the listener not paused) its time advances and
	/// wraps or stops at the clip's length. Play prints `[sound] object`.</summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1, pitch = 1, time;
		public AudioClip clip;
		public bool loop, playOnAwake;
		[NonSerialized] public bool isPlaying;

		void Awake()
		{
			if (playOnAwake) Play();
		}

		public void Play()
		{
			if (!AudioListener.pause) Engine.Print("[sound] " + name);
			isPlaying = clip != null;
		}

		public void Stop()
		{
			isPlaying = false;
			time = 0;
		}

		internal static void Advance()
		{
			if (AudioListener.pause) return;
			foreach (var a in Engine.objects.Where(o => o.inScene).SelectMany(o => o.components).OfType<AudioSource>().Where(a => a.isPlaying).ToList())
			{
				a.time += Engine.Step;
				if (a.time < a.clip.length) continue;
				if (a.loop) a.time -= a.clip.length;
				else a.Stop();
			}
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public Rect rect = new Rect(0, 0, 1, 1);
		public Color backgroundColor = Color.black;

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			var c = transform.position;
			float aspect = Screen.width * rect.width / (Screen.height * rect.height);
			// This always maps as an orthographic camera and ignores the camera's rotation and the
			// rect's x and y. Unity's version uses the camera's own projection, perspective or
			// orthographic, and its full transform.
			return new Vector3((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
		}
	}

	public class Collision
	{
	}

	/// <summary>A kinematic body is moved by its transform (tweens); its velocity is read off
	/// that movement each physics step.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		[NonSerialized] internal Vector3? last;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
	}

	public class Collider : Component
	{
		public bool isTrigger;

		/// <summary>The rigidbody on this object or the nearest parent.</summary>
		internal Rigidbody attached
		{
			get
			{
				for (var t = transform; t != null; t = t.parent) if (t.rigidbody != null) return t.rigidbody;
				return null;
			}
		}

		/// <summary>
		/// The box comes only from the transform's world position and scale in x and y, with no
		/// rotation and no z extent. Unity's BoxCollider also applies its own center and size.
		/// </summary>
		internal (Vector2 min, Vector2 max) Box
		{
			get
			{
				var p = transform.position;
				var s = transform.lossyScale;
				float hx = Math.Abs(s.x) / 2, hy = Math.Abs(s.y) / 2;
				return (new Vector2(p.x - hx, p.y - hy), new Vector2(p.x + hx, p.y + hy));
			}
		}
	}

	/// <summary>Its object's world box.</summary>
	public class BoxCollider : Collider
	{
	}

	/// <summary>Physics in x and y: bodies move by their velocity, axis by axis, stop at solid
	/// boxes and are pushed out of those they overlap; rays hit solid boxes; trigger pairs get
	/// Enter, Stay and Exit.</summary>
	public static class Physics
	{
		const float Eps = 1e-4f;
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders() => Engine.objects.Where(o => o.inScene && !o.destroyed).SelectMany(o => o.components).OfType<Collider>().Where(c => !c.destroyed).ToList();

		static bool Overlap((Vector2 min, Vector2 max) a, (Vector2 min, Vector2 max) b) =>
			a.min.x < b.max.x - Eps && a.max.x > b.min.x + Eps && a.min.y < b.max.y - Eps && a.max.y > b.min.y + Eps;

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
		{
			foreach (var c in Colliders())
			{
				// Triggers are skipped here, whereas Unity's raycasts hit trigger colliders by
				// default; z plays no part in the test.
				if (c.isTrigger || c.gameObject.layer == 2) continue;
				var (min, max) = c.Box;
				if (origin.x >= min.x && origin.x <= max.x && origin.y >= min.y && origin.y <= max.y) continue;
				float enter = 0, exit = distance;
				bool hit = true;
				for (int i = 0; i < 2 && hit; i++)
				{
					if (Math.Abs(direction[i]) < 1e-9) { hit = origin[i] >= min[i] && origin[i] <= max[i]; continue; }
					float t1 = (min[i] - origin[i]) / direction[i], t2 = (max[i] - origin[i]) / direction[i];
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
					hit = enter <= exit;
				}
				if (hit) return true;
			}
			return false;
		}

		internal static void Simulate()
		{
			var all = Colliders();
			foreach (var body in all.Select(c => c.attached).Where(b => b != null).Distinct().ToList())
			{
				if (body.isKinematic)
				{
					body.velocity = body.last is Vector3 was ? (body.position - was) * (1 / Engine.Step) : Vector3.zero;
					body.last = body.position;
					continue;
				}
				var own = body.collider;
				// A body grown or carried into a solid box is pushed out along the shallower axis,
				// as Unity's solver does.
				if (own != null && !own.isTrigger)
					foreach (var o in all)
					{
						var (a, b) = (own.Box, o.Box);
						if (o.isTrigger || o.attached == body || o.destroyed || !Overlap(a, b)) continue;
						float dx = a.min.x + a.max.x < b.min.x + b.max.x ? b.min.x - a.max.x : b.max.x - a.min.x;
						float dy = a.min.y + a.max.y < b.min.y + b.max.y ? b.min.y - a.max.y : b.max.y - a.min.y;
						var p = body.position;
						if (Math.Abs(dx) < Math.Abs(dy)) p.x += dx; else p.y += dy;
						body.position = p;
					}
				// No gravity is ever added to the velocity here. In Unity, a non-kinematic body
				// with useGravity, which is on by default, falls.
				for (int axis = 0; axis < 2; axis++)
				{
					float delta = body.velocity[axis] * Engine.Step;
					if (delta == 0) continue;
					if (own != null && !own.isTrigger)
					{
						var box = own.Box;
						var moved = box;
						moved.min[axis] += delta; moved.max[axis] += delta;
						float allowed = delta;
						foreach (var o in all)
						{
							if (o.isTrigger || o.attached == body || o.destroyed) continue;
							var ob = o.Box;
							if (Overlap(box, ob) || !Overlap(moved, ob)) continue;
							allowed = delta > 0 ? Math.Min(allowed, ob.min[axis] - box.max[axis]) : Math.Max(allowed, ob.max[axis] - box.min[axis]);
						}
						if (allowed != delta) { var v = body.velocity; v[axis] = 0; body.velocity = v; delta = allowed; }
					}
					var p = body.position;
					p[axis] += delta;
					body.position = p;
				}
			}
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (!a.isTrigger && !b.isTrigger) continue;
					var ra = a.attached; var rb = b.attached;
					if ((ra == null && rb == null) || ra == rb) continue;
					if (Overlap(a.Box, b.Box)) now.Add((a, b));
				}
			foreach (var (a, b) in now)
			{
				var message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
				Tell(a, b, message);
			}
			foreach (var (a, b) in touching.Where(p => !now.Contains(p)).ToList())
				if (!a.destroyed && !b.destroyed) Tell(a, b, "OnTriggerExit");
			touching = now;
		}

		static void Tell(Collider a, Collider b, string message)
		{
			foreach (var c in a.gameObject.components.ToList()) if (!a.destroyed && !b.destroyed) Engine.Send(c, message, b);
			foreach (var c in b.gameObject.components.ToList()) if (!a.destroyed && !b.destroyed) Engine.Send(c, message, a);
		}
	}
}
