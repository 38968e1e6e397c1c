// Stand-in for Unity's UnityEngine (the engine is not here and is not rebuilt): boxes for rays and
// contacts, the camera's projection, and bodies and wheels that only hold their values, with no
// dynamics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class Collider : Behaviour { }

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;

		Vector3 Centre() { return transform.position + transform.rotation * center; }

		/// <summary>Half the size of the world-aligned box around it.</summary>
		Vector3 Extents()
		{
			Vector3 e = Vector3.zero;
			for (int i = 0; i < 3; i++)
			{
				Vector3 axis = Vector3.zero;
				axis[i] = size[i] / 2;
				axis = transform.rotation * axis;
				e += new Vector3(Math.Abs(axis.x), Math.Abs(axis.y), Math.Abs(axis.z));
			}
			return e;
		}

		internal bool Overlaps(BoxCollider other)
		{
			Vector3 d = Centre() - other.Centre(), e = Extents() + other.Extents();
			return Math.Abs(d.x) <= e.x && Math.Abs(d.y) <= e.y && Math.Abs(d.z) <= e.z;
		}

		/// <summary>Where the ray enters the box; a ray that starts inside does not hit it.</summary>
		internal bool Hit(Ray ray, out float distance)
		{
			Quaternion back = Quaternion.Inverse(transform.rotation);
			Vector3 o = back * (ray.origin - Centre()), d = back * ray.direction;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			distance = 0;
			for (int i = 0; i < 3; i++)
			{
				float h = size[i] / 2;
				if (Math.Abs(d[i]) < 1e-6f) { if (Math.Abs(o[i]) > h) return false; continue; }
				float t1 = (-h - o[i]) / d[i], t2 = (h - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near <= far && near > 0;
		}
	}

	public struct WheelHit { }

	public class WheelCollider : Collider
	{
		public float steerAngle, motorTorque, brakeTorque, rpm;
	}

	public enum RigidbodyInterpolation { None, Interpolate }

	public class Rigidbody : Component
	{
		public float mass = 1;
		public bool isKinematic;
		public Vector3 centerOfMass;
		public RigidbodyInterpolation interpolation;
	}

	public static class Physics
	{
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity); }

		/// <summary>The nearest enabled box of an active object along the ray.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			Ray ray = new Ray(origin, direction);
			hit = new RaycastHit();
			foreach (BoxCollider box in Boxes())
			{
				float d;
				if (box.Hit(ray, out d) && d <= distance)
				{
					distance = d;
					hit = new RaycastHit { collider = box, distance = d, point = ray.origin + ray.direction * d };
				}
			}
			return hit.collider != null;
		}

		static BoxCollider[] Boxes()
		{
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>()).Where(b => b.enabled).ToArray();
		}

		/// <summary>Sends OnCollisionEnter to both sides when a box with a Rigidbody starts to overlap another.</summary>
		internal static void Contacts()
		{
			BoxCollider[] boxes = Boxes();
			HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Length; i++)
				for (int j = i + 1; j < boxes.Length; j++)
					if ((boxes[i].rigidbody || boxes[j].rigidbody) && boxes[i].Overlaps(boxes[j])) now.Add((boxes[i], boxes[j]));
			foreach ((BoxCollider a, BoxCollider b) in now)
				if (!touching.Contains((a, b))) { Tell(a, b); Tell(b, a); }
			touching = now;
		}

		static void Tell(Collider self, Collider other)
		{
			foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
				m.Send("OnCollisionEnter", new Collision { collider = other });
		}
	}

	/// <summary>One plain projection: a straight view along the camera's forward axis, orthographicSize units above and below the centre.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		float PixelsPerUnit() { return Screen.height / (2 * orthographicSize); }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(local.x * PixelsPerUnit() + Screen.width / 2f, local.y * PixelsPerUnit() + Screen.height / 2f, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 local = new Vector3((position.x - Screen.width / 2f) / PixelsPerUnit(), (position.y - Screen.height / 2f) / PixelsPerUnit(), position.z);
			return transform.position + transform.rotation * local;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			position.z = 0;
			return new Ray(ScreenToWorldPoint(position), transform.rotation * Vector3.forward);
		}
	}
}
