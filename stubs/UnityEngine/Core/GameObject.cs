// Stand-in for UnityEngine.GameObject: components, active state, layer, tag, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> s_all = new List<GameObject>();
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_dontDestroy;
		private Transform m_transform;

		/// <summary>
		/// This stub keeps any int, whereas Unity accepts only layers 0 to 31 and logs an error for
		/// others.
		/// </summary>
		public int layer { get; set; }
		public bool isStatic { get; set; }
		public string tag { get; set; }

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			tag = "Untagged";
			m_transform = new Transform();
			Attach(m_transform);
			s_all.Add(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components)
				AddComponent(t);
		}

		public Transform transform
		{
			get { return m_transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return m_activeSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (m_destroyed || !m_activeSelf)
					return false;
				Transform p = m_transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value)
				return;
			bool wasActive = activeInHierarchy;
			m_activeSelf = value;
			bool nowActive = activeInHierarchy;
			if (wasActive != nowActive)
				m_transform.PropagateActive(nowActive);
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (Transform t in m_transform.GetComponentsInChildren<Transform>(true))
				t.gameObject.SetActive(state);
		}

		private void Attach(Component c)
		{
			c.m_gameObject = this;
			m_components.Add(c);
		}

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.name = name;
			Attach(c);
			if (activeInHierarchy && c is Behaviour)
				((Behaviour)c).Activate();
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(string className)
		{
			Type t = Component.FindType(className);
			return t == null ? null : AddComponent(t);
		}

		public Component GetComponent(Type type)
		{
			return m_transform.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component
		{
			return m_transform.GetComponent<T>();
		}

		public Component GetComponent(string type)
		{
			return m_transform.GetComponent(type);
		}

		public Component[] GetComponents(Type type)
		{
			return m_transform.GetComponents(type);
		}

		public T[] GetComponents<T>() where T : Component
		{
			return m_transform.GetComponents<T>();
		}

		public Component GetComponentInChildren(Type type)
		{
			return m_transform.GetComponentInChildren(type);
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return m_transform.GetComponentInChildren<T>();
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			return m_transform.GetComponentsInChildren(type);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			return m_transform.GetComponentsInChildren(type, includeInactive);
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return m_transform.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			return m_transform.GetComponentsInChildren<T>(includeInactive);
		}

		public T GetComponentInParent<T>() where T : Component
		{
			return m_transform.GetComponentInParent<T>();
		}

		public Component GetComponentInParent(Type type)
		{
			return m_transform.GetComponentInParent(type);
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		public void SendMessage(string methodName)
		{
			m_transform.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			m_transform.SendMessage(methodName, value);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			m_transform.SendMessage(methodName, value, options);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			m_transform.SendMessage(methodName, options);
		}

		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			m_transform.BroadcastMessage(methodName, parameter, options);
		}

		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			m_transform.SendMessageUpwards(methodName, value, options);
		}

		/// <summary>
		/// Does nothing in this stub, whereas Unity poses the object as the clip stands at the
		/// given time.
		/// </summary>
		public void SampleAnimation(AnimationClip animation, float time)
		{
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public ConstantForce constantForce { get { return GetComponent<ConstantForce>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public HingeJoint hingeJoint { get { return GetComponent<HingeJoint>(); } }

		public static GameObject Find(string name)
		{
			if (name.IndexOf('/') >= 0)
			{
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				string rootName = slash < 0 ? path : path.Substring(0, slash);
				foreach (GameObject go in s_all)
				{
					if (go.transform.parent == null && go.name == rootName && go.activeInHierarchy)
					{
						Transform t = slash < 0 ? go.transform : go.transform.Find(path.Substring(slash + 1));
						if (t != null && t.gameObject.activeInHierarchy)
							return t.gameObject;
					}
				}
				return null;
			}
			foreach (GameObject go in s_all)
			{
				if (go.name == name && go.activeInHierarchy)
					return go;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectWithTag(tag);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, and null from
		/// FindGameObjectWithTag, whereas Unity throws a UnityException.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return s_all.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}

		/// <summary>
		/// Every primitive gets a BoxCollider and no mesh in this stub, whereas Unity gives spheres
		/// a SphereCollider, capsules and cylinders a CapsuleCollider, and planes and quads a
		/// MeshCollider, and fills in the mesh.
		/// </summary>
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<MeshFilter>();
			go.AddComponent<MeshRenderer>();
			go.AddComponent<BoxCollider>();
			return go;
		}

		internal override void DestroyNow()
		{
			if (m_destroyed)
				return;
			if (activeInHierarchy)
				m_transform.PropagateActive(false);
			for (int i = m_transform.childCount - 1; i >= 0; i--)
				m_transform.GetChild(i).gameObject.DestroyNow();
			for (int i = m_components.Count - 1; i >= 0; i--)
				m_components[i].DestroyComponent();
			m_transform.SetParent(null, false);
			s_all.Remove(this);
			base.DestroyNow();
		}

		internal override Object CloneObject()
		{
			GameObject copy = CloneTree(null);
			copy.name = name + "(Clone)";
			if (copy.activeInHierarchy)
				copy.transform.PropagateActive(true);
			return copy;
		}

		private GameObject CloneTree(Transform parent)
		{
			GameObject copy = new GameObject(name);
			copy.layer = layer;
			copy.tag = tag;
			copy.m_activeSelf = m_activeSelf;
			copy.m_transform.SetParent(parent, false);
			copy.m_transform.localPosition = m_transform.localPosition;
			copy.m_transform.localRotation = m_transform.localRotation;
			copy.m_transform.localScale = m_transform.localScale;
			foreach (Component c in m_components)
			{
				if (c is Transform)
					continue;
				Component cc = c.CloneComponent();
				copy.Attach(cc);
			}
			for (int i = 0; i < m_transform.childCount; i++)
				m_transform.GetChild(i).gameObject.CloneTree(copy.m_transform);
			return copy;
		}
	}
}
