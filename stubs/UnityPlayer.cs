// Stand-in for the Unity player's loop: Start, Update, coroutines, a simple overlap physics, OnGUI, destroys and scene loading, one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class UnityPlayer
	{
		public static List<GameObject> scene = new List<GameObject>();
		public static Dictionary<string, Action> loaders = new Dictionary<string, Action>();
		public static bool quit;
		internal static string level;
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static List<Routine> routines = new List<Routine>();
		static HashSet<Tuple<GameObject, GameObject>> touching = new HashSet<Tuple<GameObject, GameObject>>();
		static int frame;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float until;
		}

		// Replaces the whole scene by the one that the host's loader of that name builds.
		public static void Load(string name)
		{
			foreach (GameObject gameObject in scene)
				gameObject.destroyed = true;
			scene.Clear();
			routines.Clear();
			destroys.Clear();
			touching.Clear();
			GUILayout.drawn.Clear();
			loaders[name]();
		}

		public static void Frame(float length)
		{
			frame++;
			List<MonoBehaviour> fresh;
			while ((fresh = Behaviours().Where(b => !b.started).ToList()).Count > 0)
			{
				foreach (MonoBehaviour behaviour in fresh)
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}

			foreach (MonoBehaviour behaviour in Behaviours())
				Send(behaviour, "Update");

			foreach (Routine routine in routines.ToList())
			{
				bool ended = routine.owner.destroyed || routine.owner.gameObject.destroyed;
				if (ended || (frame > routine.frame && Time.time >= routine.until && !Resume(routine)))
					routines.Remove(routine);
			}

			// Physics runs after Update and coroutines here, unlike Unity, which steps physics and
			// sends collision messages before Update. With zero deltaTime, as in the very first
			// frame, physics is skipped.
			if (Time.deltaTime > 0f)
				Physics();

			GUILayout.drawn.Clear();
			foreach (MonoBehaviour behaviour in Behaviours())
				Send(behaviour, "OnGUI");

			foreach (KeyValuePair<Object, float> destroy in destroys.Where(d => d.Value <= Time.time).ToList())
			{
				destroys.Remove(destroy);
				destroy.Key.destroyed = true;
				if (destroy.Key is GameObject)
					scene.Remove((GameObject)destroy.Key);
				else
					((Component)destroy.Key).gameObject.components.Remove((Component)destroy.Key);
			}

			if (level != null)
			{
				string name = level;
				level = null;
				Load(name);
			}

			Time.deltaTime = length * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.unscaledTime += length;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine();
			routine.owner = owner;
			routine.body = body;
			if (Resume(routine))
				routines.Add(routine);
		}

		static bool Resume(Routine routine)
		{
			if (!routine.body.MoveNext())
				return false;
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.frame = frame;
			routine.until = wait == null ? 0f : Time.time + wait.seconds;
			return true;
		}

		static List<MonoBehaviour> Behaviours()
		{
			return scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		// Calls the message, a private method as often as not, on the behaviour, as Unity does.
		static void Send(MonoBehaviour behaviour, string message, params object[] args)
		{
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke(behaviour, args);
		}

		static void SendAll(GameObject gameObject, string message, object arg)
		{
			foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
				Send(behaviour, message, arg);
		}

		// Moves the rigidbodies, then sends enter messages to the pairs of boxes that began to overlap.
		static void Physics()
		{
			foreach (GameObject body in scene.Where(o => o.GetComponent<Rigidbody>() != null))
				body.transform.position += body.GetComponent<Rigidbody>().velocity * Time.deltaTime;

			List<GameObject> solids = scene.Where(o => o.GetComponent<BoxCollider>() != null).ToList();
			HashSet<Tuple<GameObject, GameObject>> overlapping = new HashSet<Tuple<GameObject, GameObject>>();
			for (int i = 0; i < solids.Count; i++)
			{
				for (int j = i + 1; j < solids.Count; j++)
				{
					Vector3 overlap = Overlap(solids[i], solids[j]);
					// Only x and y are compared, so z is ignored here, unlike Unity's 3D boxes.
					if (overlap.x > 0f && overlap.y > 0f)
						overlapping.Add(Tuple.Create(solids[i], solids[j]));
				}
			}

			foreach (Tuple<GameObject, GameObject> pair in overlapping.Except(touching).ToList())
			{
				BoxCollider first = pair.Item1.GetComponent<BoxCollider>();
				BoxCollider second = pair.Item2.GetComponent<BoxCollider>();
				// Messages go to any overlapping pair even when neither object has a Rigidbody,
				// unlike Unity, which needs one on either object. No Stay or Exit messages are
				// ever sent.
				if (first.isTrigger || second.isTrigger)
				{
					SendAll(pair.Item1, "OnTriggerEnter", second);
					SendAll(pair.Item2, "OnTriggerEnter", first);
				}
				else
				{
					Collide(pair.Item1, pair.Item2);
					Collide(pair.Item2, pair.Item1);
				}
			}
			touching = overlapping;
		}

		static Vector3 Overlap(GameObject a, GameObject b)
		{
			Vector3 distance = a.transform.position - b.transform.position;
			Vector3 reach = (a.GetComponent<BoxCollider>().size + b.GetComponent<BoxCollider>().size) * 0.5f;
			return new Vector3(reach.x - Math.Abs(distance.x), reach.y - Math.Abs(distance.y), 0f);
		}

		// The normal lies along the axis of least overlap, from the other to the receiver; a receiver moving into the other bounces.
		static void Collide(GameObject receiver, GameObject other)
		{
			Vector3 overlap = Overlap(receiver, other);
			Vector3 distance = receiver.transform.position - other.transform.position;
			Vector3 normal;
			if (overlap.x < overlap.y)
				normal = new Vector3(distance.x < 0f ? -1f : 1f, 0f, 0f);
			else
				normal = new Vector3(0f, distance.y < 0f ? -1f : 1f, 0f);

			Rigidbody body = receiver.GetComponent<Rigidbody>();
			if (body != null && body.velocity.x * normal.x + body.velocity.y * normal.y < 0f)
			{
				if (normal.x != 0f)
					body.velocity.x = -body.velocity.x;
				else
					body.velocity.y = -body.velocity.y;
			}

			ContactPoint contact = new ContactPoint();
			contact.normal = normal;
			contact.point = (receiver.transform.position + other.transform.position) * 0.5f;
			Collision collision = new Collision();
			collision.gameObject = other;
			collision.contacts = new ContactPoint[] { contact };
			SendAll(receiver, "OnCollisionEnter", collision);
		}
	}
}
