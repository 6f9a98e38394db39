// Stand-in for the Unity engine's built-in components and assets: Camera, physics (colliders,
// Rigidbody, Physics.Raycast, Collision), renderers, materials, textures, fonts, GUI elements,
// audio, lights and particles. Plain: nothing is drawn, simulated or heard. Bodies move only when
// the host moves them; the host sends OnTriggerExit and OnCollisionEnter itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		[SerializeField] float m_Depth;
		[SerializeField] float m_Aspect = -1;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;

		public float depth { get { return m_Depth; } set { m_Depth = value; } }
		/// <summary>Width over height of the screen unless set.</summary>
		public float aspect { get { return m_Aspect > 0 ? m_Aspect : pixelRect.width / pixelRect.height; } set { m_Aspect = value; } }
		public Rect pixelRect { get { return new Rect(0, 0, Screen.width, Screen.height); } }

		/// <summary>The enabled camera, on an active object, tagged "MainCamera".</summary>
		public static Camera main {
			get { return Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
		}

		float TanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

		Vector3 ViewDirection(Vector3 screen)
		{
			Rect r = pixelRect;
			float nx = (screen.x - r.x) / r.width * 2 - 1, ny = (screen.y - r.y) / r.height * 2 - 1;
			return new Vector3(nx * TanHalf * aspect, ny * TanHalf, 1);
		}

		/// <summary>A perspective ray from the camera's transform through the screen point.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 view = ViewDirection(position);
			return new Ray(transform.position + transform.rotation * (view * nearClipPlane), transform.rotation * view);
		}

		/// <summary>z is the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + transform.rotation * (ViewDirection(position) * position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Rect r = pixelRect;
			float nx = local.x / (local.z * TanHalf * aspect), ny = local.y / (local.z * TanHalf);
			return new Vector3(r.x + (nx + 1) / 2 * r.width, r.y + (ny + 1) / 2 * r.height, local.z);
		}
	}

	// ---- physics ----

	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool isTrigger;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		/// <summary>The distance along the ray to this collider's bounds, or -1.</summary>
		internal virtual float Hit(Ray ray) { return -1; }

		protected static float HitBox(Ray ray, Vector3 min, Vector3 max)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) return -1; continue; }
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far || far < 0) return -1;
			return Math.Max(near, 0);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override float Hit(Ray ray)
		{
			Vector3 c = transform.TransformPoint(center);
			Vector3 s = Vector3.Scale(transform.lossyScale, size) / 2;
			s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			return HitBox(ray, c - s, c + s);
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		internal override float Hit(Ray ray)
		{
			Vector3 c = transform.TransformPoint(center);
			Vector3 ls = transform.lossyScale;
			float r = radius * Math.Max(Math.Abs(ls.x), Math.Max(Math.Abs(ls.y), Math.Abs(ls.z)));
			Vector3 oc = ray.origin - c;
			float b = Vector3.Dot(oc, ray.direction), q = Vector3.Dot(oc, oc) - r * r;
			float disc = b * b - q;
			if (disc < 0) return -1;
			float t = -b - (float)Math.Sqrt(disc);
			if (t < 0) t = -b + (float)Math.Sqrt(disc);
			return t < 0 ? -1 : t;
		}
	}

	public static class Physics
	{
		/// <summary>The nearest enabled collider of an active object that the ray meets.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>())
			{
				if (!c.enabled) continue;
				float d = c.Hit(ray);
				if (d >= 0 && d < best) { best = d; hit.collider = c; hit.distance = d; hit.point = ray.GetPoint(d); }
			}
			return hit.collider != null;
		}
	}

	/// <summary>What OnCollisionEnter receives; the host makes it.</summary>
	public class Collision
	{
		public Collision(Collider collider) { this.collider = collider; }
		public Collider collider { get; private set; }
		public Transform transform { get { return collider.transform; } }
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16,
		FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	/// <summary>Holds a body's state; it moves nothing. Setting a velocity or a force wakes it.</summary>
	public class Rigidbody : Component
	{
		[SerializeField] Vector3 m_Velocity, m_AngularVelocity;
		bool sleeping;
		public float mass = 1f;
		public bool useGravity = true;
		public bool isKinematic;
		public bool freezeRotation;
		public RigidbodyConstraints constraints;

		public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; if (value != Vector3.zero) sleeping = false; } }
		public Vector3 angularVelocity { get { return m_AngularVelocity; } set { m_AngularVelocity = value; if (value != Vector3.zero) sleeping = false; } }
		/// <summary>A continuous force over one physics step: the velocity changes by force * step / mass.</summary>
		public void AddForce(Vector3 force) { velocity = m_Velocity + force * (Time.fixedDeltaTime / mass); sleeping = false; }
		public void Sleep() { sleeping = true; m_Velocity = Vector3.zero; m_AngularVelocity = Vector3.zero; }
		public void WakeUp() { sleeping = false; }
		public bool IsSleeping() { return sleeping; }
	}

	// ---- rendering ----

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { name = source.name; shader = source.shader; }
	}

	/// <summary>material is the renderer's own copy, made on first use; sharedMaterial is not.</summary>
	public class Renderer : Component
	{
		[SerializeField] Material m_Material;
		bool ownCopy;
		public Material sharedMaterial { get { return m_Material; } set { m_Material = value; ownCopy = false; } }
		public Material material {
			get {
				if (!ownCopy && m_Material != null) { m_Material = new Material(m_Material) { name = m_Material.name + " (Instance)" }; ownCopy = true; }
				return m_Material;
			}
			set { m_Material = value; ownCopy = true; }
		}
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5f;
		public float startWidth = 1f;
		public float endWidth = 1f;
	}

	public enum TextureFormat { ARGB32, RGB24 }

	public class Texture : Object { }

	/// <summary>LoadImage keeps the bytes; EncodeToPNG gives them back.</summary>
	public class Texture2D : Texture
	{
		byte[] data = new byte[0];
		public Texture2D(int width, int height) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public bool LoadImage(byte[] bytes) { data = bytes ?? new byte[0]; return data.Length > 0; }
		public byte[] EncodeToPNG() { return data; }
	}

	public class Font : Object
	{
		public int fontSize;
	}

	public class GUIElement : Behaviour { }

	public class GUITexture : GUIElement
	{
		public Rect pixelInset;
	}

	public class GUIText : GUIElement
	{
		public Font font;
		public int fontSize;
	}

	// ---- sound, light, particles ----

	public class AudioClip : Object { }

	/// <summary>Plays nothing; each clip played is written to Player.Sounds.</summary>
	public class AudioSource : Behaviour
	{
		public void Stop() { }
		public void PlayOneShot(AudioClip oneShot) { if (oneShot != null) Player.Sounds.Add(oneShot.name); }
	}

	public class AudioListener : Behaviour { }

	public class Light : Behaviour
	{
	}

	public class LensFlare : Behaviour { }

	public class ParticleSystem : Component
	{
		[SerializeField] bool m_Playing = true;
		/// <summary>Throws once destroyed, as Unity does for a destroyed object's state.</summary>
		public bool isPlaying { get { if (destroyed) throw new UnityException("The object of type 'ParticleSystem' has been destroyed but you are still trying to access it."); return m_Playing; } }
		public void Play() { m_Playing = true; }
		public void Pause() { m_Playing = false; }
	}

	public class ParticleEmitter : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		/// <summary>Shows nothing.</summary>
		public void Emit() { }
	}
}
