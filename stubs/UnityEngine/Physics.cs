// Stand-in for Unity's physics, animation and navigation as the scripts use them: sphere colliders
// with raycasts and trigger entry, Rigidbody impulses, an Animator of named states, and a NavMeshAgent
// that walks straight to its destination on a mesh that covers every point.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
	/// <summary>A sphere of radius around its transform.</summary>
	public class Collider : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		internal static readonly HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();

		/// <summary>
		/// The nearest collider that the ray enters within maxDistance; one that holds the origin is not entered.
		/// Triggers (the detectors, on the Ignore Raycast layer in the scenes) are not hit.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			bool found = false;
			foreach (Collider c in Host.Live<Collider>())
			{
				Vector3 offset = origin - c.transform.position;
				float b = Vector3.Dot(offset, d), q = offset.sqrMagnitude - c.radius * c.radius;
				if (c.isTrigger || q <= 0f || b * b - q < 0f)
					continue;
				float t = -b - Mathf.Sqrt(b * b - q);
				if (t >= 0f && t <= maxDistance && (!found || t < hitInfo.distance))
				{
					hitInfo = new RaycastHit { collider = c, point = origin + d * t, distance = t };
					found = true;
				}
			}
			return found;
		}

		/// <summary>One fixed step: a trigger that begins to overlap another collider gets OnTriggerEnter(other).</summary>
		internal static void Step()
		{
			List<Collider> live = Host.Live<Collider>();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider trigger in live)
				if (trigger.isTrigger)
					foreach (Collider other in live)
						if (other != trigger && Vector3.Distance(trigger.transform.position, other.transform.position) < trigger.radius + other.radius)
						{
							now.Add((trigger, other));
							if (!overlaps.Contains((trigger, other)))
								Host.Message(trigger.gameObject, "OnTriggerEnter", other);
						}
			overlaps.Clear();
			overlaps.UnionWith(now);
		}
	}

	public enum ForceMode
	{
		Impulse = 1,
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public Vector3 velocity;

		/// <summary>An impulse: force / mass is added to the velocity.</summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity += force / mass;
		}
	}

	/// <summary>A trigger makes its state current for one second (normalizedTime 0 to 1); then the base state returns.</summary>
	public class Animator : Behaviour
	{
		[NonSerialized] readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		[NonSerialized] string state;
		[NonSerialized] float stateTime;

		public void SetFloat(string name, float value)
		{
			floats[name] = value;
		}

		public void SetTrigger(string name)
		{
			state = name;
			stateTime = 0f;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { name = state, normalizedTime = stateTime };
		}

		void Update()
		{
			stateTime += Time.deltaTime;
			if (stateTime >= 1f)
				state = null;
		}
	}

	public struct AnimatorStateInfo
	{
		internal string name;
		public float normalizedTime;

		public bool IsName(string name)
		{
			return this.name != null && this.name == name;
		}
	}
}

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float acceleration = 8f;
		public Vector3 velocity;
		[NonSerialized] bool hasDestination, stopped;
		[NonSerialized] Vector3 target;

		public Vector3 destination
		{
			get { return hasDestination ? target : transform.position; }
		}

		public float remainingDistance
		{
			get { return hasDestination ? Vector3.Distance(transform.position, target) : 0f; }
		}

		public Vector3 desiredVelocity
		{
			get { return stopped || remainingDistance == 0f ? Vector3.zero : (target - transform.position).normalized * speed; }
		}

		public bool SetDestination(Vector3 point)
		{
			target = point;
			hasDestination = true;
			return true;
		}

		public void Stop()
		{
			stopped = true;
		}

		public void Resume()
		{
			stopped = false;
		}

		void Update()
		{
			if (hasDestination && !stopped)
				transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		}
	}

	public struct NavMeshHit
	{
		public Vector3 position;
	}

	public static class NavMesh
	{
		/// <summary>Every point is on the mesh.</summary>
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = sourcePosition };
			return true;
		}
	}
}
