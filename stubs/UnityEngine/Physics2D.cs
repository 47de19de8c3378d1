// Stand-in for the Unity engine (old 4.x API): 2D bodies and box colliders, with a plain physics
// step: gravity and forces into velocity, velocity into position, then box contacts and triggers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		internal Vector2 force;
		public Vector2 velocity;
		public bool isKinematic;
		public float gravityScale = 1;
		public float mass = 1;
		public void AddForce(Vector2 f) { force += f; }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public struct ContactPoint2D
	{
		public Vector2 normal;
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public Rigidbody2D rigidbody;
		public ContactPoint2D[] contacts;
	}

	internal static class Physics2D
	{
		internal static readonly HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();
		static readonly Vector2 gravity = new Vector2(0, -9.81f);

		internal static void Step()
		{
			float dt = Time.deltaTime;
			var boxes = new List<BoxCollider2D>();
			foreach (GameObject go in Runtime.objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				Rigidbody2D rb = go.rigidbody2D;
				if (rb != null && !rb.isKinematic)
				{
					rb.velocity += (gravity * rb.gravityScale + rb.force / rb.mass) * dt;
					go.transform.position += (Vector3)(rb.velocity * dt);
				}
				if (rb != null) rb.force = new Vector2(0, 0);
				BoxCollider2D box = go.GetComponent<BoxCollider2D>();
				if (box != null && box.enabled) boxes.Add(box);
			}
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
					Pair(boxes[i], boxes[j]);
		}

		static void Pair(BoxCollider2D a, BoxCollider2D b)
		{
			Rigidbody2D ra = a.rigidbody2D, rb = b.rigidbody2D;
			if (ra == null && rb == null) return;
			Vector3 d = a.transform.position - b.transform.position;
			float ox = (a.size.x + b.size.x) / 2 - Math.Abs(d.x), oy = (a.size.y + b.size.y) / 2 - Math.Abs(d.y);
			var key = (a, b);
			// A contact lasts while the boxes overlap or touch.
			if (ox < -1e-4f || oy < -1e-4f) { contacts.Remove(key); return; }
			bool overlap = ox > 0 && oy > 0;
			if (a.isTrigger || b.isTrigger)
			{
				if (overlap && contacts.Add(key))
				{
					Runtime.SendToObject(a.gameObject, "OnTriggerEnter2D", b);
					Runtime.SendToObject(b.gameObject, "OnTriggerEnter2D", a);
				}
				return;
			}
			if (!overlap) return;
			// The axis of least overlap, pointing from b toward a.
			Vector2 normal = ox < oy ? new Vector2(d.x < 0 ? -1 : 1, 0) : new Vector2(0, d.y < 0 ? -1 : 1);
			float depth = Math.Min(ox, oy);
			bool moveA = ra != null && !ra.isKinematic, moveB = rb != null && !rb.isKinematic;
			float share = moveA && moveB ? depth / 2 : depth;
			if (moveA) Separate(ra, normal, share);
			if (moveB) Separate(rb, normal * -1, share);
			if (contacts.Add(key))
			{
				Runtime.SendToObject(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject, rigidbody = rb, contacts = new[] { new ContactPoint2D { normal = normal } } });
				Runtime.SendToObject(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject, rigidbody = ra, contacts = new[] { new ContactPoint2D { normal = normal * -1 } } });
			}
		}

		static void Separate(Rigidbody2D body, Vector2 normal, float distance)
		{
			body.transform.position += (Vector3)(normal * distance);
			body.velocity = normal.x != 0 ? new Vector2(0, body.velocity.y) : new Vector2(body.velocity.x, 0);
		}
	}
}
