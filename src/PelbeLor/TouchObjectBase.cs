/*
 * Base for touch targets: each enabled component registers itself with TouchManager and
 * unregisters on disable, and subclasses decide in NotifyTouch whether a point hits them before
 * calling touch to run the stored callback. TouchUtility.SetCallback finds a named object,
 * attaches a callback and priority to its collider or full-area touch component, and asks
 * TouchManager to re-sort.
 */
using UnityEngine;

using PelbeLor;
using PelbeLor.Library.Unity;

namespace PelbeLor
{
	//-----------------------------------------------------------------
	// Desc	: 터치 오브젝트의 기반 클래스
	//-----------------------------------------------------------------
	public abstract class TouchObjectBase : MonoBehaviour, ITouchable
	{
		int m_priority;
		/// <summary>
		/// Forced by default, so a handled touch stops lower-priority objects from receiving it.
		/// </summary>
		bool m_isForce = true;
		
		TouchCallbackFunction		m_touchCallbackFunction;

		void OnEnable()
		{
			TouchManager.Instance.AddTouchObject( this);
		}
		void OnDisable()
		{
			TouchManager.Instance.RemoveTouchObject( this);
		}
		void OnApplicationQuit()
		{
			Destroy( this);
		}
		
		public virtual int GetPriority()
		{
			return m_priority;
		}
		public void SetPriority( int priority)
		{
			m_priority = priority;
		}
		public bool IsForce()
		{
			return m_isForce;
		}
		
		
		public void SetForce( bool isForce)
		{
			m_isForce = isForce;
		}

		public void SetCallbackFunction( TouchCallbackFunction callback)
		{
			m_touchCallbackFunction = callback;
		}
		
		public abstract bool NotifyTouch( TouchPhase phase, Vector3 pos);
		
		protected virtual void touch( TouchPhase phase, Vector3 pos)
		{
			if( null != m_touchCallbackFunction)
			{
				m_touchCallbackFunction(phase, pos);
			}
		}
	}
}

public class TouchUtility
{
	public static void SetCallback( string name, TouchCallbackFunction callback, int priority = 0)
	{
		var gameObject = GameObject.Find( name);
		if(null == gameObject)
		{
			return;
		}
		ITouchable touchable = null;
		if( null != gameObject.GetComponent< TouchColliderObject>())
		{
			touchable = gameObject.GetComponent< TouchColliderObject>();
		}
		else if( null != gameObject.GetComponent<TouchAllObject>())
		{
			touchable = gameObject.GetComponent<TouchAllObject>();
		}
		if( null == touchable)
		{
			return;
		}
		
		touchable.SetCallbackFunction( callback);
		touchable.SetPriority( priority);
		// SetPriority alone does not reorder TouchManager's list, so the sort flag is raised here.
		TouchManager.Instance.SetNeedSort();
	}
}
