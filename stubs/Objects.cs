// Stand-in for UnityEngine's objects and components: only the members that the scripts and the host use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
		internal bool destroyed;

		// Clones the whole object of original into the scene and returns the clone's counterpart of original.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = new GameObject(source.name + "(Clone)");
			// The rotation argument is ignored here, unlike Unity, which gives the clone that
			// rotation.
			clone.transform.position = position;
			foreach (Component component in source.components)
			{
				Component copy = component.Copy();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			if (original is GameObject)
				return clone;
			return clone.components[source.components.IndexOf((Component)original)];
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			UnityPlayer.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static Object FindObjectOfType(Type type)
		{
			return UnityPlayer.scene.SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();

		// A prefab is kept out of the scene: it never runs, it is only cloned.
		public GameObject(string name, bool prefab = false)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			if (!prefab)
				UnityPlayer.scene.Add(this);
		}

		public Transform transform { get; private set; }

		public T GetComponent<T>()
		{
			// The transform is not kept in components, so GetComponent<Transform>() gives null
			// here, unlike Unity, which returns the transform.
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal Component Copy()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			UnityPlayer.StartCoroutine(this, routine);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class HideInInspector : Attribute
	{
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			// The position is ignored and mass is taken as 1 here, unlike Unity, where the force
			// is divided by mass and an off-centre point also adds torque.
			velocity = velocity + force * Time.deltaTime;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1f, 1f, 1f);
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public struct ContactPoint
	{
		public Vector3 normal;
		public Vector3 point;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	// Plays by printing the clip's name: the speakers' stand-in.
	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		public float pitch = 1f;
		bool played;
		float end;

		public bool isPlaying { get { return played && (loop || Time.unscaledTime < end); } }

		public void Play()
		{
			played = true;
			end = Time.unscaledTime + clip.length;
			Console.WriteLine("sound: " + clip.name);
		}

		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("sound: " + clip.name + " at pitch " + pitch);
		}
	}

	public class ParticleSystem : Component
	{
		public Color startColor;
		public float duration;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class TrailRenderer : Component
	{
		Material own;
		TrailRenderer owner;

		// Each renderer, a clone too, gets its own copy of the material on first use.
		public Material material
		{
			get
			{
				if (owner != this)
				{
					own = new Material();
					owner = this;
				}
				return own;
			}
		}
	}
}
