/*
 * Touch target that reacts only when the world point falls inside its Collider2D, and returns true
 * then so TouchManager can stop dispatch for forced objects.
 */
using UnityEngine;

namespace PelbeLor
{
	//-----------------------------------------------------------------
	// Desc	: 2DCollider 에 영역에 터치했을때만 동작하도록 하는 오브젝트
	//-----------------------------------------------------------------
	public class TouchColliderObject : TouchObjectBase
	{
		public override bool NotifyTouch( TouchPhase phase, Vector3 pos )
		{
			bool	result = false;
			if( true == GetComponent<Collider2D>().OverlapPoint(pos))
			{
				result = true;
				touch( phase, pos);
			}
			
			return result;
		}
	}
}
