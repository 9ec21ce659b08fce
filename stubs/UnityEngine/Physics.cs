// Stand-in for the Unity engine: plain 2D physics, with no solver. Bodies move by their velocity; axis-aligned boxes report when they begin and stop touching.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1;

		public void AddForce(Vector2 force)
		{
			velocity = velocity + force * Time.deltaTime / mass;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		internal virtual Vector2 extent { get { return new Vector2(0, 0); } }

		internal bool Meets(Vector2 min, Vector2 max)
		{
			Vector3 p = transform.position;
			return p.x + extent.x / 2 > min.x && p.x - extent.x / 2 < max.x && p.y + extent.y / 2 > min.y && p.y - extent.y / 2 < max.y;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal override Vector2 extent { get { return size; } }
	}

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
	}

	public struct LayerMask
	{
		public static string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null };

		public static int NameToLayer(string layerName)
		{
			return Array.IndexOf(names, layerName);
		}
	}

	public static class Physics2D
	{
		internal static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();

		static List<Collider2D> Colliders()
		{
			return Engine.Objects.SelectMany(go => go.components).OfType<Collider2D>().Where(c => c.enabled).ToList();
		}

		/// <summary>
		/// Bodies only move by their velocity, with no gravity and no pushing apart. In Unity a
		/// dynamic body falls by default and solid colliders block each other.
		/// </summary>
		internal static void Step()
		{
			foreach (Rigidbody2D body in Engine.Objects.Select(go => go.GetComponent<Rigidbody2D>()).Where(b => b != null))
				body.transform.position = body.transform.position + (Vector3)(body.velocity * Time.deltaTime);
			List<Collider2D> colliders = Colliders();
			bool[] moving = colliders.Select(c => c.rigidbody2D != null).ToArray();
			var now = new HashSet<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < colliders.Count; i++) {
				Collider2D a = colliders[i];
				if (!moving[i])
					continue;
				for (int j = 0; j < colliders.Count; j++) {
					Collider2D b = colliders[j];
					if (a.gameObject != b.gameObject && (!moving[j] || i < j) && a.Meets(b.transform.position + (Vector3)(-b.extent / 2), b.transform.position + (Vector3)(b.extent / 2)))
						now.Add(Tuple.Create(a, b));
				}
			}
			foreach (var pair in now.Where(p => !touching.Contains(p)).ToList()) {
				if (pair.Item1.isTrigger || pair.Item2.isTrigger) {
					Engine.Message(pair.Item1.gameObject, "OnTriggerEnter2D", pair.Item2);
					Engine.Message(pair.Item2.gameObject, "OnTriggerEnter2D", pair.Item1);
				} else {
					Engine.Message(pair.Item1.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = pair.Item2.gameObject });
					Engine.Message(pair.Item2.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = pair.Item1.gameObject });
				}
			}
			// Only trigger pairs get an exit message; OnCollisionExit2D is never sent, unlike
			// Unity.
			foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
				if ((pair.Item1.isTrigger || pair.Item2.isTrigger) && pair.Item1.gameObject.live && pair.Item2.gameObject.live) {
					Engine.Message(pair.Item1.gameObject, "OnTriggerExit2D", pair.Item2);
					Engine.Message(pair.Item2.gameObject, "OnTriggerExit2D", pair.Item1);
				}
			touching = now;
		}

		public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB)
		{
			Vector2 min = new Vector2(Math.Min(pointA.x, pointB.x), Math.Min(pointA.y, pointB.y));
			Vector2 max = new Vector2(Math.Max(pointA.x, pointB.x), Math.Max(pointA.y, pointB.y));
			return Colliders().Where(c => c.Meets(min, max)).ToArray();
		}

		/// <summary>
		/// Each collider's centre is tested against the circle and its size is ignored, unlike
		/// Unity, which tests the collider's shape.
		/// </summary>
		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask, float minDepth, float maxDepth)
		{
			return Colliders().Where(c => {
				Vector3 p = c.transform.position;
				float dx = p.x - point.x, dy = p.y - point.y;
				return dx * dx + dy * dy <= radius * radius && (layerMask & 1 << c.gameObject.layer) != 0 && p.z >= minDepth && p.z <= maxDepth;
			}).ToArray();
		}
	}
}
