// Engine stand-in (UnityEngine): box physics (Rigidbody, BoxCollider), trigger/collision messages, raycasts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only two modes here; Unity's ForceMode also has Force and VelocityChange, which this stub
	/// cannot take.
	/// </summary>
	public enum ForceMode { Acceleration = 5, Impulse = 1 }

	[Serializable]
	public struct LayerMask
	{
		[SerializeField] int m_Mask;
		public int value => m_Mask;
		public static implicit operator int(LayerMask m) => m.m_Mask;
		public static implicit operator LayerMask(int v) => new LayerMask { m_Mask = v };
	}

	public struct Ray
	{
		Vector3 m_Origin, m_Direction;
		public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }
		public Vector3 origin => m_Origin;
		public Vector3 direction => m_Direction;
		public override string ToString() => "Origin: " + m_Origin + ", Dir: " + m_Direction;
	}

	public struct RaycastHit
	{
		internal Collider m_Collider;
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Collider collider => m_Collider;
	}

	public struct ContactPoint
	{
		internal Vector3 m_Point;
		public Vector3 point => m_Point;
	}

	public class Collision
	{
		internal Collider m_Collider;
		internal ContactPoint[] m_Contacts;
		public Collider collider => m_Collider;
		public GameObject gameObject => m_Collider.gameObject;
		public Transform transform { get { var rb = m_Collider.attachedRigidbody; return rb != null ? rb.transform : m_Collider.transform; } }
		public ContactPoint[] contacts => m_Contacts;
	}

	public class Rigidbody : Component
	{
		[SerializeField] internal Vector3 m_Velocity, m_AngularVelocity;
		[SerializeField] internal float m_Mass = 1f, m_AngularDrag = 0.05f;
		internal Vector3? movePosition;
		internal Quaternion? moveRotation;

		public Vector3 velocity { get => m_Velocity; set => m_Velocity = value; }
		public float mass { get => m_Mass; set => m_Mass = Math.Max(value, 1e-7f); }
		public Vector3 position => movePosition ?? transform.position;
		public Quaternion rotation => moveRotation ?? transform.rotation;
		public void MovePosition(Vector3 p) { movePosition = p; }
		public void MoveRotation(Quaternion q) { moveRotation = q.Normalized(); }

		public void AddForce(Vector3 force, ForceMode mode) { m_Velocity += Change(force, mode, m_Mass); }
		// Inertia is taken as the mass (a unit-size body); enough for the spins the game gives on a hit.
		public void AddTorque(Vector3 torque, ForceMode mode) { m_AngularVelocity += Change(torque, mode, m_Mass); }
		static Vector3 Change(Vector3 v, ForceMode mode, float mass) => mode == ForceMode.Acceleration ? v * Time.fixedDeltaTime : v / mass;   // else Impulse
	}

	public class Collider : Component
	{
		[SerializeField] internal bool m_Enabled = true, m_IsTrigger;
		internal int boxStamp = -1, shapeVersion, boxShape;
		internal PhysicsWorld.Box box;
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (var t = transform; t != null; t = t.m_Parent) { var rb = t.m_GameObject.GetComponent(typeof(Rigidbody)); if (rb != null) return (Rigidbody)rb; }
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		[SerializeField] internal Vector3 m_Center, m_Size = Vector3.one;
		public Vector3 center { get => m_Center; set { m_Center = value; shapeVersion++; } }
		public Vector3 size { get => m_Size; set { m_Size = value; shapeVersion++; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;
		/// <summary>
		/// Fixed here; Unity's Physics.gravity can be set.
		/// </summary>
		internal static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers)
		{
			var hits = PhysicsWorld.Cast(origin, direction, maxDistance, layerMask);
			hitInfo = hits.Count > 0 ? hits[0] : default;
			return hits.Count > 0;
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
			=> Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
			=> PhysicsWorld.Cast(origin, direction, maxDistance, layerMask).ToArray();
	}

	internal static class PhysicsWorld
	{
		internal struct Box { public Vector3 c, half; public Vector3 ax, ay, az; public Vector3 min, max; }
		static readonly Dictionary<(int, int), (Collider, Collider)> triggerPairs = new Dictionary<(int, int), (Collider, Collider)>();
		static readonly HashSet<(int, int)> collisionPairs = new HashSet<(int, int)>();

		internal static void Clear() { triggerPairs.Clear(); collisionPairs.Clear(); }

		static bool Active(Collider c) => !c.isDestroyed && c.m_Enabled && Engine.Live(c.m_GameObject) && c.m_GameObject.activeInHierarchy;

		// The collider's world box, remade only when its transform chain, centre or size changed.
		static ref Box BoxOf(Collider col)
		{
			var t = col.transform;
			int stamp = t.Stamp();
			if (stamp == col.boxStamp && col.shapeVersion == col.boxShape) return ref col.box;
			Vector3 center = Vector3.zero, size = Vector3.zero;
			// Only a BoxCollider has a shape here; any other collider gets a zero-size box at its
			// transform's point.
			if (col is BoxCollider bc) { center = bc.m_Center; size = bc.m_Size; }
			Quaternion r = t.rotation;
			Vector3 s = t.lossyScale;
			var b = new Box
			{
				c = t.TransformPoint(center),
				half = new Vector3(Math.Abs(s.x * size.x) * 0.5f, Math.Abs(s.y * size.y) * 0.5f, Math.Abs(s.z * size.z) * 0.5f),
				ax = r * Vector3.right, ay = r * Vector3.up, az = r * Vector3.forward,
			};
			Vector3 e = new Vector3(
				Math.Abs(b.ax.x) * b.half.x + Math.Abs(b.ay.x) * b.half.y + Math.Abs(b.az.x) * b.half.z,
				Math.Abs(b.ax.y) * b.half.x + Math.Abs(b.ay.y) * b.half.y + Math.Abs(b.az.y) * b.half.z,
				Math.Abs(b.ax.z) * b.half.x + Math.Abs(b.ay.z) * b.half.y + Math.Abs(b.az.z) * b.half.z);
			b.min = b.c - e; b.max = b.c + e;
			col.boxStamp = stamp; col.boxShape = col.shapeVersion; col.box = b;
			return ref col.box;
		}

		static float Radius(Box b, Vector3 axis) =>
			Math.Abs(Vector3.Dot(b.ax, axis)) * b.half.x + Math.Abs(Vector3.Dot(b.ay, axis)) * b.half.y + Math.Abs(Vector3.Dot(b.az, axis)) * b.half.z;

		// Separating-axis test; on overlap gives the axis (from a towards b) and depth of least penetration.
		static bool Overlap(Box a, Box b, out Vector3 normal, out float depth)
		{
			normal = Vector3.up; depth = float.MaxValue;
			Vector3 d = b.c - a.c;
			Vector3[] aa = { a.ax, a.ay, a.az }, ba = { b.ax, b.ay, b.az };
			var axes = new List<Vector3>(15);
			axes.AddRange(aa); axes.AddRange(ba);
			foreach (var u in aa) foreach (var v in ba) { var c = Vector3.Cross(u, v); if (c.sqrMagnitude > 1e-6f) axes.Add(c.normalized); }
			foreach (var axis in axes)
			{
				float dist = Vector3.Dot(d, axis);
				float o = Radius(a, axis) + Radius(b, axis) - Math.Abs(dist);
				if (o < 0f) return false;
				if (o < depth) { depth = o; normal = dist < 0 ? -axis : axis; }
			}
			return true;
		}

		static Vector3 ClosestPoint(Box b, Vector3 p)
		{
			Vector3 d = p - b.c;
			return b.c + b.ax * Mathf.Clamp(Vector3.Dot(d, b.ax), -b.half.x, b.half.x)
				+ b.ay * Mathf.Clamp(Vector3.Dot(d, b.ay), -b.half.y, b.half.y)
				+ b.az * Mathf.Clamp(Vector3.Dot(d, b.az), -b.half.z, b.half.z);
		}

		internal static void Simulate(float dt)
		{
			foreach (var rb in Engine.bodies.ToArray())
			{
				if (rb.isDestroyed || !Engine.Live(rb.m_GameObject) || !rb.m_GameObject.activeInHierarchy) { rb.movePosition = null; rb.moveRotation = null; continue; }
				var t = rb.transform;
				if (rb.movePosition.HasValue) t.position = rb.movePosition.Value;
				if (rb.moveRotation.HasValue) t.rotation = rb.moveRotation.Value;
				rb.movePosition = null; rb.moveRotation = null;
				// Every live body gets gravity here, since this stub has no useGravity or
				// isKinematic switch as Unity's Rigidbody has.
				rb.m_Velocity += Physics.gravity * dt;
				rb.m_AngularVelocity *= Mathf.Clamp01(1f - rb.m_AngularDrag * dt);
				if (rb.m_AngularVelocity.magnitude > 7f) rb.m_AngularVelocity = rb.m_AngularVelocity.normalized * 7f;
				t.position += rb.m_Velocity * dt;
				float w = rb.m_AngularVelocity.magnitude;
				if (w > 1e-6f) t.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, rb.m_AngularVelocity / w) * t.rotation;
			}
			Contacts();
		}

		static void Contacts()
		{
			var cols = new List<Collider>();
			foreach (var c in Engine.colliders) if (Active(c)) cols.Add(c);
			var rbs = new Rigidbody[cols.Count];
			var boxes = new Box[cols.Count];
			for (int i = 0; i < cols.Count; i++) { rbs[i] = cols[i].attachedRigidbody; boxes[i] = BoxOf(cols[i]); }
			var nowTrig = new Dictionary<(int, int), (Collider, Collider)>(); var nowCol = new HashSet<(int, int)>();
			var enters = new List<(Collider a, Collider b, bool trigger, Vector3 point)>();
			for (int i = 0; i < cols.Count; i++)
			{
				if (rbs[i] == null) continue;
				for (int j = 0; j < cols.Count; j++)
				{
					if (i == j || rbs[i] == rbs[j] || (rbs[j] != null && j < i)) continue;
					ref Box pa = ref boxes[i], pb = ref boxes[j];
					if (pa.max.x < pb.min.x || pb.max.x < pa.min.x || pa.max.y < pb.min.y || pb.max.y < pa.min.y || pa.max.z < pb.min.z || pb.max.z < pa.min.z) continue;
					if (cols[i].isDestroyed || cols[j].isDestroyed) continue;
					Box a = BoxOf(cols[i]), b = BoxOf(cols[j]);
					if (!Overlap(a, b, out Vector3 n, out float depth)) continue;
					var key = cols[i].instanceId < cols[j].instanceId ? (cols[i].instanceId, cols[j].instanceId) : (cols[j].instanceId, cols[i].instanceId);
					Vector3 point = (ClosestPoint(b, a.c) + ClosestPoint(a, b.c)) * 0.5f;
					if (cols[i].m_IsTrigger || cols[j].m_IsTrigger)
					{
						nowTrig[key] = (cols[i], cols[j]);
						if (!triggerPairs.ContainsKey(key)) enters.Add((cols[i], cols[j], true, point));
						continue;
					}
					Rigidbody ra = rbs[i], rb = rbs[j];
					bool da = ra != null, db = rb != null;
					Resolve(ra, da, rb, db, n, depth);
					nowCol.Add(key);
					if (!collisionPairs.Contains(key)) enters.Add((cols[i], cols[j], false, point));
				}
			}
			var exits = new List<(Collider, Collider)>();
			foreach (var kv in triggerPairs) if (!nowTrig.ContainsKey(kv.Key)) exits.Add(kv.Value);
			triggerPairs.Clear();
			foreach (var kv in nowTrig) triggerPairs[kv.Key] = kv.Value;
			collisionPairs.Clear(); collisionPairs.UnionWith(nowCol);
			// Only enter messages and trigger exits are sent; this stub sends no OnCollisionStay,
			// OnTriggerStay or OnCollisionExit, which Unity does.
			foreach (var e in enters)
			{
				if (e.trigger) { Message(e.a, "OnTriggerEnter", e.b); Message(e.b, "OnTriggerEnter", e.a); }
				else
				{
					Message(e.a, "OnCollisionEnter", MakeCollision(e.b, e.point));
					Message(e.b, "OnCollisionEnter", MakeCollision(e.a, e.point));
				}
			}
			foreach (var (a, b) in exits)
			{
				if (!Active(a) || !Active(b)) continue;
				Message(a, "OnTriggerExit", b); Message(b, "OnTriggerExit", a);
			}
		}

		/// <summary>
		/// Each Collision holds one contact point, the midpoint between the boxes' closest points,
		/// with only a position; Unity's contacts also carry normals and separation and can be
		/// several.
		/// </summary>
		static Collision MakeCollision(Collider other, Vector3 point) => new Collision
		{
			m_Collider = other,
			m_Contacts = new[] { new ContactPoint { m_Point = point } },
		};

		/// <summary>
		/// Unlike Unity's solver, contact only pushes the bodies apart and removes their
		/// approaching speed along the normal, split evenly when both move; there is no bounce,
		/// friction or spin from the hit.
		/// </summary>
		static void Resolve(Rigidbody ra, bool da, Rigidbody rb, bool db, Vector3 n, float depth)
		{
			float share = da && db ? 0.5f : 1f;
			if (da) ra.transform.position -= n * depth * share;
			if (db) rb.transform.position += n * depth * share;
			Vector3 va = ra != null ? ra.m_Velocity : Vector3.zero, vb = rb != null ? rb.m_Velocity : Vector3.zero;
			float approach = Vector3.Dot(va - vb, n);
			if (approach <= 0f) return;
			if (da) ra.m_Velocity -= n * approach * share;
			if (db) rb.m_Velocity += n * approach * share;
		}

		// Sends a physics message to the scripts on the collider's object and, if different, its rigidbody's object.
		// As in the engine, disabled scripts receive these too.
		static void Message(Collider self, string message, object arg)
		{
			if (self.isDestroyed) return;
			var go = self.m_GameObject;
			var rb = self.attachedRigidbody;
			Deliver(go, message, arg);
			if (rb != null && rb.m_GameObject != go) Deliver(rb.m_GameObject, message, arg);
		}
		static void Deliver(GameObject go, string message, object arg)
		{
			if (go.isDestroyed || !go.activeInHierarchy) return;
			foreach (var c in go.components.ToArray()) if (c is MonoBehaviour mb && !mb.isDestroyed && mb.awoken) Engine.Send(mb, message, arg);
		}

		internal static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{
			var hits = new List<RaycastHit>();
			Vector3 dir = direction.normalized;
			if (dir.sqrMagnitude < 1e-12f) return hits;
			foreach (var col in Engine.colliders)
			{
				if ((layerMask & (1 << col.m_GameObject.m_Layer)) == 0 || !Active(col)) continue;
				ref Box b = ref BoxOf(col);
				if (RayBox(in b, origin, dir, out float dist) && dist <= maxDistance)
					hits.Add(new RaycastHit { m_Collider = col, distance = dist, point = origin + dir * dist });
			}
			hits.Sort((x, y) => x.distance.CompareTo(y.distance));
			return hits;
		}

		// Slab test in the box's frame; a ray starting inside a box does not hit it.
		static bool RayBox(in Box b, Vector3 origin, Vector3 dir, out float dist)
		{
			dist = 0;
			if (!RayAabb(b.min, b.max, origin, dir)) return false;
			Vector3 d = origin - b.c;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity; bool entered = false;
			bool inside = true;
			for (int i = 0; i < 3; i++)
			{
				Vector3 axis = i == 0 ? b.ax : i == 1 ? b.ay : b.az;
				float half = i == 0 ? b.half.x : i == 1 ? b.half.y : b.half.z;
				float o = Vector3.Dot(d, axis), v = Vector3.Dot(dir, axis);
				if (Math.Abs(o) >= half - 1e-5f) inside = false;
				if (Math.Abs(v) < 1e-9f) { if (Math.Abs(o) > half) return false; continue; }
				float t1 = (-half - o) / v, t2 = (half - o) / v;
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
				if (t1 > tmin) { tmin = t1; entered = true; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			if (inside || tmax < 0f || !entered) return false;
			dist = Math.Max(tmin, 0f);
			return true;
		}

		static bool RayAabb(in Vector3 min, in Vector3 max, in Vector3 o, in Vector3 d)
		{
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			return Slab(o.x, d.x, min.x, max.x, ref tmin, ref tmax) && Slab(o.y, d.y, min.y, max.y, ref tmin, ref tmax) && Slab(o.z, d.z, min.z, max.z, ref tmin, ref tmax);
		}
		static bool Slab(float o, float d, float lo, float hi, ref float tmin, ref float tmax)
		{
			if (Math.Abs(d) < 1e-9f) return o >= lo && o <= hi;
			float t1 = (lo - o) / d, t2 = (hi - o) / d;
			if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
			if (t1 > tmin) tmin = t1;
			if (t2 < tmax) tmax = t2;
			return tmin <= tmax && tmax >= 0f;
		}
	}
}
