/*
 * Hub for app-wide events: it keeps lists of back-press, application-pause, pause and resume
 * callbacks and invokes each list in registration order. Pause and Resume drive Time.timeScale,
 * which IsPaused reads back, and a coroutine started in Initialize polls the Escape key.
 * Initialize creates the lists, so the Set methods must not run before it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using PelbeLor.Library.Unity;

namespace PelbeLor
{
	//-----------------------------------------------------------------
	// Desc	: 시스템 관리자
	//-----------------------------------------------------------------
	public class SystemManager : TMonoSingleton<SystemManager>
	{
		List<BoolCallback> m_onApplicationPauseCallback;
		List<VoidCallback> m_onBackPressCallback;
		List<VoidCallback> m_onUpdatePauseCallback;
		List<VoidCallback> m_onUpdateResumeCallback;
		
		public bool IsPaused
		{
			get	{	return (0.0f == Time.timeScale);	}
		}
		public override void Initialize()
		{
			m_onBackPressCallback = new List<VoidCallback>();
			m_onApplicationPauseCallback = new List<BoolCallback>();
			m_onUpdatePauseCallback = new List<VoidCallback>();
			m_onUpdateResumeCallback = new List<VoidCallback>();
			
			StartCoroutine( PauseCoroutine());
		}
		/// <summary>
		/// Forwards Unity's application pause message to each registered BoolCallback with the same
		/// flag.
		/// </summary>
		void OnApplicationPause( bool pauseStatus)
		{
			if( null != m_onApplicationPauseCallback)
			{
				foreach( var callback in m_onApplicationPauseCallback)
				{
					callback.Invoke( pauseStatus);
				}
			}
		}
		/// <summary>
		/// Runs every frame for the life of the object. Because GetKey stays true while Escape is
		/// held, the 0.2 second delay limits back-press callbacks to about five per second instead
		/// of one per frame.
		/// </summary>
		IEnumerator PauseCoroutine()
		{
			System.DateTime delayTime = System.DateTime.UtcNow;
			while( true)
			{
				if( delayTime <= System.DateTime.UtcNow && Input.GetKey( KeyCode.Escape))
				{
					if( null != m_onBackPressCallback)
					{
						foreach( var callback in m_onBackPressCallback)
						{
							callback.Invoke();
						}
					}
					delayTime = System.DateTime.UtcNow.AddSeconds( 0.2f);
				}
				yield return null;
			}
		}
		public void Pause()
		{
			Time.timeScale = 0.0f;
			if ( null != m_onUpdatePauseCallback)
			{
				foreach( var callback in m_onUpdatePauseCallback)
				{
					callback.Invoke();
				}
			}
		}
		public void Resume()
		{
			Time.timeScale = 1.0f;
			if( null != m_onUpdateResumeCallback)
			{
				foreach( var callback in m_onUpdateResumeCallback)
				{
					callback.Invoke();
				}
			}
		}
		public void Quit()
		{
			Application.Quit();
		}
		
		/// <summary>
		/// Each Set method ignores a callback already in its list, so registering twice does not
		/// double the calls.
		/// </summary>
		public void SetOnBackPressCallback(VoidCallback callback)
		{
			if( null == m_onBackPressCallback.Find( (x) => x == callback))
			{
				m_onBackPressCallback.Add( callback);
			}
		}
		public void SetOnApplicationPauseCallback( BoolCallback callback)
		{
			if( null == m_onApplicationPauseCallback.Find( ( x) => x == callback))
			{
				m_onApplicationPauseCallback.Add( callback);
			}
		}
		
		public void SetOnUpdatePauseCallback( VoidCallback callback)
		{
			if( null == m_onUpdatePauseCallback.Find( ( x) => x == callback))
			{
				m_onUpdatePauseCallback.Add( callback);
			}
		}
		public void SetOnUpdateResumeCallback( VoidCallback callback)
		{
			if( null == m_onUpdateResumeCallback.Find( ( x) => x == callback))
			{
				m_onUpdateResumeCallback.Add( callback);
			}
		}
	}

}
