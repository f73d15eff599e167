// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform. No renderer; only what the game's scripts and the host call.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_isDestroyed;

		public virtual string name { get; set; }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==( Object a, Object b)
		{
			bool isNullA = isNull( a);
			bool isNullB = isNull( b);
			if( true == isNullA || true == isNullB)
			{
				return isNullA && isNullB;
			}
			return ReferenceEquals( a, b);
		}
		public static bool operator !=( Object a, Object b)
		{
			return !( a == b);
		}
		public static implicit operator bool( Object o)
		{
			return !isNull( o);
		}
		public override bool Equals( object o)
		{
			return ReferenceEquals( this, o);
		}
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		static bool isNull( Object o)
		{
			return null == (object)o || o.m_isDestroyed;
		}

		public static T Instantiate<T>( T original) where T : Object
		{
			return Engine.Copy( original);
		}
		public static T Instantiate<T>( T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = Engine.Copy( original);
			Transform copyTransform = ( copy is GameObject) ? ( copy as GameObject).transform : ( copy as Component).transform;
			copyTransform.position = position;
			copyTransform.rotation = rotation;
			return copy;
		}
		public static void Destroy( Object o)
		{
			Engine.Destroy( o);
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_isInScene;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject( string name) : this( name, true)
		{
		}
		internal GameObject( string name, bool isInScene)
		{
			this.name = name;
			transform = new Transform();
			transform.m_gameObject = this;
			m_components.Add( transform);
			if( true == isInScene)
			{
				Engine.AddToScene( transform);
			}
		}

		public bool activeSelf
		{
			get { return m_activeSelf; }
		}
		public bool activeInHierarchy
		{
			get { return m_activeSelf && ( null == (object)transform.m_parent || transform.m_parent.gameObject.activeInHierarchy); }
		}
		public void SetActive( bool value)
		{
			m_activeSelf = value;
			Engine.SyncTree( transform);
		}

		public T AddComponent<T>() where T : Component
		{
			T component = System.Activator.CreateInstance<T>();
			component.m_gameObject = this;
			m_components.Add( component);
			Engine.Sync( this);
			return component;
		}
		// Finds a component of the type or of a subclass, as Unity does.
		public T GetComponent<T>()
		{
			foreach( var component in m_components)
			{
				if( component is T)
				{
					return (T)(object)component;
				}
			}
			return default( T);
		}
		// Calls the method of that name on every script of this object, as an animation event does.
		public void SendMessage( string methodName)
		{
			Engine.SendToAll( this, methodName);
		}

		public static GameObject Find( string name)
		{
			return Engine.Find( name);
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject
		{
			get { return m_gameObject; }
		}
		public Transform transform
		{
			get { return m_gameObject.transform; }
		}
		public string tag
		{
			get { return m_gameObject.tag; }
			set { m_gameObject.tag = value; }
		}
		public override string name
		{
			get { return m_gameObject.name; }
			set { m_gameObject.name = value; }
		}
		public T GetComponent<T>()
		{
			return m_gameObject.GetComponent<T>();
		}
		internal Component Clone()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				m_enabled = value;
				Engine.Sync( m_gameObject);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_isAwake;
		internal bool m_isEnabledSent;
		internal bool m_isStarted;
		internal List<IEnumerator> m_coroutines = new List<IEnumerator>();

		// Runs the routine to its first yield now, then one step a frame.
		public void StartCoroutine( IEnumerator routine)
		{
			// Unity returns a Coroutine and refuses to start one on an inactive object. This stub
			// returns nothing and runs the routine to its first yield whatever the object's state.
			if( true == routine.MoveNext())
			{
				m_coroutines.Add( routine);
			}
		}
		public static void print( object message)
		{
			Debug.Log( message);
		}
	}

	// Positions, rotations about z and scales in the parent's space; world values go through the
	// parents.
	public class Transform : Component
	{
		internal Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();
		internal float m_localAngle;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3( 1, 1, 1);

		// Keeps the world position, as Unity's parent setter does.
		public Transform parent
		{
			get { return m_parent; }
			set
			{
				Vector3 worldPosition = position;
				float worldAngle = worldAngleZ;
				if( null != (object)m_parent)
				{
					m_parent.m_children.Remove( this);
				}
				m_parent = value;
				if( null != (object)value)
				{
					value.m_children.Add( this);
				}
				// Unity's parent setter also adjusts localScale to keep the world scale. This one
				// leaves localScale as it is, so the lossy scale changes under a scaled parent.
				position = worldPosition;
				rotation = new Quaternion( worldAngle);
				Engine.SyncTree( this);
			}
		}
		public Vector3 position
		{
			get { return ( null == (object)m_parent) ? localPosition : m_parent.TransformPoint( localPosition); }
			set { localPosition = ( null == (object)m_parent) ? value : m_parent.InverseTransformPoint( value); }
		}
		internal float worldAngleZ
		{
			get { return m_localAngle + (( null == (object)m_parent) ? 0 : m_parent.worldAngleZ); }
		}
		public Quaternion rotation
		{
			get { return new Quaternion( worldAngleZ); }
			set { m_localAngle = value.m_angleZ - (( null == (object)m_parent) ? 0 : m_parent.worldAngleZ); }
		}
		public Vector3 lossyScale
		{
			get
			{
				Vector3 scale = localScale;
				// Unity's lossyScale also reflects rotation under a non-uniformly scaled parent.
				// This one multiplies the local scales axis by axis and ignores all angles.
				for( Transform t = m_parent; null != (object)t; t = t.m_parent)
				{
					scale = new Vector3( scale.x * t.localScale.x, scale.y * t.localScale.y, scale.z * t.localScale.z);
				}
				return scale;
			}
		}
		public int childCount
		{
			get { return m_children.Count; }
		}
		public Transform GetChild( int index)
		{
			return m_children[ index];
		}
		public void Rotate( Vector3 eulers)
		{
			// Unlike Unity, which rotates about all three axes, only eulers.z is used here; x and
			// y are ignored.
			m_localAngle += eulers.z;
		}

		// Local point to world.
		public Vector3 TransformPoint( Vector3 point)
		{
			Vector3 scaled = new Vector3( point.x * localScale.x, point.y * localScale.y, point.z * localScale.z);
			Vector3 result = localPosition + Vector3.RotateZ( scaled, m_localAngle);
			return ( null == (object)m_parent) ? result : m_parent.TransformPoint( result);
		}
		public Vector3 InverseTransformPoint( Vector3 point)
		{
			Vector3 local = ( null == (object)m_parent) ? point : m_parent.InverseTransformPoint( point);
			local = Vector3.RotateZ( local - localPosition, -m_localAngle);
			return new Vector3( local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
		}

		// A slash path of child names; inactive children are found too.
		public Transform FindChild( string path)
		{
			Transform current = this;
			foreach( string childName in path.Split( '/'))
			{
				current = current.m_children.Find( ( x) => x.name == childName);
				if( null == (object)current)
				{
					return null;
				}
			}
			return current;
		}
	}
}
