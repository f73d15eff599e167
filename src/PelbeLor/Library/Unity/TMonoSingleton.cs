using UnityEngine;

namespace PelbeLor.Library.Unity
{
	//-----------------------------------------------------------------
	// Desc	: One instance of T on its own GameObject, made by Create or on first use of Instance
	//-----------------------------------------------------------------
	public abstract class TMonoSingleton<T> : MonoBehaviour where T : TMonoSingleton<T>
	{
		static T m_instance = null;

		public static T Instance
		{
			get
			{
				if( null == m_instance)
				{
					Create();
				}
				return m_instance;
			}
		}

		/// <summary>
		/// A second call keeps the first instance.
		/// </summary>
		public static void Create()
		{
			if( null != m_instance)
			{
				return;
			}
			m_instance = new GameObject( typeof( T).Name).AddComponent<T>();
			m_instance.Initialize();
		}

		public virtual void Initialize()
		{
		}
	}
}
