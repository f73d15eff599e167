/*
 * Dispatches one pointer per frame, from a single touch or the left mouse button, to registered
 * ITouchable objects in descending priority. Touches that hit NGUI through UICamera.Raycast are
 * left to the UI; others are converted to a world point on the z=0 plane. Objects register through
 * AddTouchObject and RemoveTouchObject, which mark the list for re-sorting before the next
 * dispatch. Nothing is dispatched until isTouchEnabled is set true.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using PelbeLor.Library.Unity;

namespace PelbeLor
{
	//-----------------------------------------------------------------
	// Desc	: 터치 on 처리
	//-----------------------------------------------------------------
	public class TouchManager : TMonoSingleton< TouchManager>
	{
		List< ITouchable>	m_touchObjectList = new List<ITouchable>();
		
		
		public bool isTouchEnabled
		{
			get { return m_isTouchEnabled; }
			set { m_isTouchEnabled = value; }
		}
		
		DateTime	m_lastTouchTime;
		bool		m_isNeedSort;
		bool		m_isTouchEnabled;
		float 		m_delay;
		
		
		
		void OnDestroy()
		{
			clearTouchList();
		}
		
		/// <summary>
		/// Suppresses dispatch for the next half second of frames, counted down in Update with
		/// Time.deltaTime.
		/// </summary>
		public void SetDelay(){
			m_delay = 0.5f;
		}
		
		public override void Initialize()
		{
			m_lastTouchTime = DateTime.UtcNow;
		}
		
		public void UpdateLastTouchTime()
		{
			m_lastTouchTime = DateTime.UtcNow;
		}
		
		void Update()
		{
			if( false==m_isTouchEnabled)
				return;
			
			if(0f < m_delay)
			{
				m_delay -= Time.deltaTime;
				return;
			}
			
			bool		isTouched = false;
			Vector3		touchScreenPos = new Vector3();
			TouchPhase	touchPhase = TouchPhase.Canceled;
			if( Input.touchCount == 1)
			{
				isTouched = true;
				touchScreenPos = Input.GetTouch(0).position;
				touchPhase = Input.GetTouch(0).phase;
			}
			// Mouse input is checked after touches, so a mouse press or release in the same frame
			// overrides the touch data.
			if( Input.GetMouseButtonDown( 0))
			{
				isTouched = true;
				touchScreenPos = Input.mousePosition;
				touchPhase = TouchPhase.Began;
			}
			else if( Input.GetMouseButtonUp( 0))
			{
				isTouched = true;
				touchScreenPos = Input.mousePosition;
				touchPhase = TouchPhase.Ended;
			}
			
			if( true == isTouched)
			{
				m_lastTouchTime = DateTime.UtcNow;
				
				if(true == m_isNeedSort)
				{
					sortTouchList();
				}
				
				// NGUI Touch Selected....
				RaycastHit hit;
				if( false == UICamera.Raycast( touchScreenPos, out hit))
				{
					// Unprojecting at the near plane and then setting z to 0 gives the flat world
					// point that the touch objects test against.
					touchScreenPos.z = Camera.main.nearClipPlane;
					Vector3 touchWorldPos = Camera.main.ScreenToWorldPoint( touchScreenPos);
					touchWorldPos.z = 0;
					
					// Callbacks run inside this loop and may enable or disable touch objects, so
					// the dispatch goes over a copy of the list.
					foreach( ITouchable controller in m_touchObjectList.ToArray())
					{
						// The first object that both handles the touch and is forced stops
						// dispatch; unforced handlers let lower priorities see the same touch.
						if( true == controller.NotifyTouch( touchPhase, touchWorldPos) && true == controller.IsForce())
						{
							break;
						}
					}
				}
			}
		}
		
		public void AddTouchObject( ITouchable touchObject)
		{
			if( null == m_touchObjectList.Find( (x) => x == touchObject))
			{
				m_touchObjectList.Add( touchObject);
				m_isNeedSort = true;
			}
		}
		public void RemoveTouchObject( ITouchable touchObject)
		{
			if( null != m_touchObjectList.Find( (x) => x == touchObject))
			{
				m_touchObjectList.Remove( touchObject);
				m_isNeedSort = true;
			}
		}
		
		void sortTouchList()
		{
			// The comparator y minus x sorts the highest priority first: priorities 5 and 2 give
			// 2-5 = -3, so 5 comes first.
			m_touchObjectList.Sort(( x, y) => ( y.GetPriority() - x.GetPriority()));
			m_isNeedSort = false;
		}
		
		public void SetNeedSort()
		{
			m_isNeedSort = true;
		}
		void clearTouchList()
		{
			m_touchObjectList.Clear();
		}
	}
}
