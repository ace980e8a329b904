// Stand-in for the Unity engine, which can't be had here: colliders, rigidbodies, rays, contacts,
// the camera's view and what it sees.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool isTrigger;

		/// <summary>The surface point nearest to point, and the surface's outward normal there.</summary>
		internal abstract Vector3 Surface(Vector3 point, out Vector3 normal);

		/// <summary>Distance along the ray to where it enters, or -1 when it misses or starts inside.</summary>
		internal abstract float Enter(Ray ray);

		/// <summary>Distance from point to the volume, negative inside.</summary>
		internal float Distance(Vector3 point) => Vector3.Dot(point - Surface(point, out var normal), normal);
	}

	/// <summary>An axis-aligned box centred on the transform.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);

		internal override Vector3 Surface(Vector3 point, out Vector3 normal)
		{
			Vector3 offset = point - transform.position, half = size * 0.5f, nearest = offset;
			bool inside = true;
			int face = 0;
			for (int i = 0; i < 3; i++)
			{
				nearest[i] = Math.Clamp(offset[i], -half[i], half[i]);
				inside &= nearest[i] == offset[i];
				if (half[i] - Math.Abs(offset[i]) < half[face] - Math.Abs(offset[face]))
					face = i;
			}
			if (inside)
			{
				nearest[face] = offset[face] < 0 ? -half[face] : half[face];
				normal = new Vector3();
				normal[face] = Math.Sign(nearest[face]);
			}
			else
				normal = (offset - nearest).normalized;
			return transform.position + nearest;
		}

		internal override float Enter(Ray ray)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float low = (transform.position[i] - size[i] / 2 - ray.origin[i]) / ray.direction[i];
				float high = (transform.position[i] + size[i] / 2 - ray.origin[i]) / ray.direction[i];
				near = Math.Max(near, Math.Min(low, high));
				far = Math.Min(far, Math.Max(low, high));
			}
			return near >= 0 && near <= far ? near : -1;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override Vector3 Surface(Vector3 point, out Vector3 normal)
		{
			normal = (point - transform.position).normalized;
			if (normal.magnitude == 0)
				normal = Vector3.up;
			return transform.position + normal * radius;
		}

		internal override float Enter(Ray ray)
		{
			Vector3 offset = ray.origin - transform.position;
			float along = Vector3.Dot(offset, ray.direction), outside = Vector3.Dot(offset, offset) - radius * radius;
			float discriminant = along * along - outside;
			return outside > 0 && along < 0 && discriminant >= 0 ? -along - (float)Math.Sqrt(discriminant) : -1;
		}
	}

	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public RigidbodyConstraints constraints;

		/// <summary>Changes the velocity by force / mass.</summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) => velocity += force * (1 / mass);
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public Collider collider;
		public float distance;
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		/// <summary>The nearest collider along the ray within distance; one holding the origin is not counted.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit { distance = distance };
			foreach (var collider in Engine.Live<Collider>())
			{
				float along = collider.Enter(ray);
				if (along >= 0 && along <= hitInfo.distance)
					hitInfo = new RaycastHit { collider = collider, distance = along, point = ray.origin + ray.direction * along };
			}
			if (!hitInfo.collider)
				return false;
			hitInfo.collider.Surface(hitInfo.point, out hitInfo.normal);
			return true;
		}

		static bool Overlap(Collider a, Collider b)
		{
			if (a is SphereCollider sphere)
				return b.Distance(sphere.transform.position) <= sphere.radius;
			if (b is SphereCollider other)
				return a.Distance(other.transform.position) <= other.radius;
			Vector3 apart = a.transform.position - b.transform.position, reach = (((BoxCollider)a).size + ((BoxCollider)b).size) * 0.5f;
			return Math.Abs(apart.x) <= reach.x && Math.Abs(apart.y) <= reach.y && Math.Abs(apart.z) <= reach.z;
		}

		/// <summary>What self learns of other: other's collider and the point on its surface nearest to self.</summary>
		static Collision Contact(Collider self, Collider other)
		{
			var contact = new ContactPoint { point = other.Surface(self.transform.position, out var normal), normal = normal };
			return new Collision { collider = other, contacts = new[] { contact } };
		}

		/// <summary>Moves the rigidbodies, then sends the enter messages of pairs that newly overlap.</summary>
		internal static void Step()
		{
			foreach (var body in Engine.Live<Rigidbody>())
				if (body.constraints != RigidbodyConstraints.FreezeAll)
					body.transform.position += body.velocity * Time.deltaTime;
			var colliders = Engine.Live<Collider>();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || !Overlap(a, b) || !now.Add((a, b)) || touching.Contains((a, b)))
						continue;
					if (a.isTrigger || b.isTrigger)
					{
						a.gameObject.Send("OnTriggerEnter", b);
						b.gameObject.Send("OnTriggerEnter", a);
					}
					else if (a.rigidbody || b.rigidbody)
					{
						a.gameObject.Send("OnCollisionEnter", Contact(a, b));
						b.gameObject.Send("OnCollisionEnter", Contact(b, a));
					}
				}
			touching = now;
		}

		internal static void Reset() => touching.Clear();
	}

	/// <summary>A perspective camera with a vertical field of view over the whole screen.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main => Engine.Live<Camera>().FirstOrDefault(camera => camera.CompareTag("MainCamera"));

		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;

		/// <summary>The view direction through a screen point, scaled to 1 along the camera's forward.</summary>
		Vector3 Through(Vector3 position)
		{
			float perPixel = (float)Math.Tan(fieldOfView * Math.PI / 360) / (pixelHeight / 2f);
			return transform.rotation * new Vector3((position.x - pixelWidth / 2f) * perPixel, (position.y - pixelHeight / 2f) * perPixel, 1);
		}

		public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, Through(position));

		/// <summary>position.z is the depth along the view; 0 is the camera itself.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + Through(position) * position.z;
	}

	/// <summary>Seen while enabled and in front of Camera.main.</summary>
	public class Renderer : Behaviour
	{
		bool visible;

		internal static void UpdateVisibility()
		{
			var camera = Camera.main;
			foreach (var renderer in Engine.Live<Renderer>())
			{
				bool seen = renderer.enabled && camera && Vector3.Dot(renderer.transform.position - camera.transform.position, camera.transform.forward) > 0;
				if (seen != renderer.visible)
				{
					renderer.visible = seen;
					renderer.gameObject.Send(seen ? "OnBecameVisible" : "OnBecameInvisible", null);
				}
			}
		}
	}
}
