// Stand-in for the Unity engine's physics and cameras: box colliders, rigidbodies with gravity,
// contact and trigger messages, raycasts against collider bounds, and camera rays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center = Vector3.zero, size = Vector3.one;

		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r) return r; } return null; }
		}

		/// <summary>The world box around the collider's local box.</summary>
		public Bounds bounds
		{
			get
			{
				Matrix4x4 m = transform.localToWorldMatrix;
				Bounds b = new Bounds(m.MultiplyPoint3x4(center), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(m.MultiplyPoint3x4(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1))));
				return b;
			}
		}
	}
	public class BoxCollider : Collider { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true, isKinematic;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
	}

	public class Joint : Component { }
	public class HingeJoint : Joint { }

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static HashSet<KeyValuePair<Collider, Collider>> contacts = new HashSet<KeyValuePair<Collider, Collider>>();

		static IEnumerable<Collider> Colliders()
		{
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (Collider c in Colliders())
			{
				// The ray is tested against the world-aligned bounds, so a rotated box is hit
				// anywhere in its enclosing box, unlike Unity, which tests the collider's own
				// shape.
				Bounds b = c.bounds;
				float d;
				if (!b.Contains(ray.origin) && b.IntersectRay(ray, out d) && d <= distance && d < hitInfo.distance)
					hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
			}
			return hitInfo.collider != null;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(new Ray(origin, direction), out hitInfo, distance); }

		/// <summary>One fixed step: integrates the rigidbodies, pushes them out of solid colliders, and sends the contact and trigger messages.</summary>
		internal static void Step(float dt)
		{
			List<Collider> all = Colliders().ToList();
			foreach (Rigidbody r in all.Select(c => c.attachedRigidbody).Where(r => r && !r.isKinematic).Distinct().ToList())
			{
				if (r.useGravity) r.velocity += gravity * dt;
				r.position += r.velocity * dt;
			}
			var now = new HashSet<KeyValuePair<Collider, Collider>>();
			var box = all.ToDictionary(c => c, c => c.bounds);
			var body = all.ToDictionary(c => c, c => c.attachedRigidbody);
			foreach (Collider a in all.Where(c => body[c]))
				foreach (Collider b in all)
				{
					if (a == b || body[a] == body[b] || !box[a].Intersects(box[b])) continue;
					var pair = new KeyValuePair<Collider, Collider>(a, b);
					if (now.Contains(new KeyValuePair<Collider, Collider>(b, a))) continue;
					now.Add(pair);
					// A pair that stops overlapping just drops out of the set, so no
					// OnCollisionStay, OnCollisionExit or OnTriggerExit is ever sent here, unlike
					// Unity, which sends them.
					bool first = !contacts.Contains(pair) && !contacts.Contains(new KeyValuePair<Collider, Collider>(b, a));
					if (a.isTrigger || b.isTrigger)
					{
						Notify(a, b, first ? "OnTriggerEnter" : "OnTriggerStay", b);
						Notify(b, a, first ? "OnTriggerEnter" : "OnTriggerStay", a);
						continue;
					}
					// Only a body against a collider without a body is pushed apart; two bodies
					// pass through each other and get only OnCollisionEnter, unlike Unity, which
					// separates them.
					if (!body[b]) { PushOut(a, b); box[a] = a.bounds; }
					if (first)
					{
						Notify(a, b, "OnCollisionEnter", new Collision { collider = b });
						Notify(b, a, "OnCollisionEnter", new Collision { collider = a });
					}
				}
			contacts = now;
		}

		static void Notify(Collider self, Collider other, string message, object arg)
		{
			if (!self || !other) return;
			Engine.SendAll(self.gameObject, message, arg);
			Rigidbody r = self.attachedRigidbody;
			if (r && r.gameObject != self.gameObject) Engine.SendAll(r.gameObject, message, arg);
		}

		/// <summary>Moves the body out of a solid collider along the shallowest axis and stops it moving into it.</summary>
		static void PushOut(Collider a, Collider b)
		{
			Bounds ab = a.bounds, bb = b.bounds;
			Rigidbody r = a.attachedRigidbody;
			Vector3 push = Vector3.zero;
			float best = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float up = bb.max[i] - ab.min[i], down = ab.max[i] - bb.min[i];
				float d = up < down ? up : -down;
				if (Mathf.Abs(d) < best) { best = Mathf.Abs(d); push = Vector3.zero; push[i] = d; }
			}
			r.position += push;
			Vector3 v = r.velocity;
			for (int i = 0; i < 3; i++) if (push[i] != 0 && v[i] * push[i] < 0) v[i] = 0;
			r.velocity = v;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, orthographicSize = 5, nearClipPlane = 0.3f, depth;
		public bool orthographic;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); } }

		Vector3 Local(float vx, float vy, float z)
		{
			float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
			return new Vector3((2 * vx - 1) * h * aspect, (2 * vy - 1) * h, z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position) { return transform.position + transform.rotation * Local(position.x, position.y, position.z); }
		/// <summary>Host: where a world point shows on the screen, z its distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * l.z;
			return new Vector3((l.x / (h * aspect) + 1) / 2 * Screen.width, (l.y / h + 1) / 2 * Screen.height, l.z);
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			float vx = position.x / Screen.width, vy = position.y / Screen.height;
			if (orthographic) return new Ray(ViewportToWorldPoint(new Vector3(vx, vy, nearClipPlane)), transform.forward);
			return new Ray(transform.position, transform.rotation * Local(vx, vy, 1));
		}
	}
}
