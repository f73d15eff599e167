using UnityEngine;

namespace PelbeLor
{
	//-----------------------------------------------------------------
	// Desc	: 터치에 관련된 부분들...
	//-----------------------------------------------------------------
	#region TouchInterface
	public interface ITouchable
	{
		/// <summary>
		/// Higher values receive touches first.
		/// </summary>
		int		GetPriority();
		void	SetPriority( int priority);
		
		/// <summary>
		/// When true and NotifyTouch returns true, lower priorities get nothing.
		/// </summary>
		bool	IsForce();
		void	SetForce( bool isForce);
		void	SetCallbackFunction( TouchCallbackFunction callback);
		bool	NotifyTouch( TouchPhase phase, Vector3 pos); // 터치했을때 사용한 처리(처리 결과가 터치해하는 오브젝트인지 아닌지)
	}
	#endregion


}
