using UnityEngine;

namespace PelbeLor
{
	//-----------------------------------------------------------------
	// Desc	: 모든 부분을 터치할 수 있는 오브젝트
	//-----------------------------------------------------------------
	public class TouchAllObject : TouchObjectBase
	{
		public override bool NotifyTouch( TouchPhase phase, Vector3 pos)
		{
			// Claims every touch, so with force set it blocks all lower-priority objects.
			touch( phase, pos);
			return true;
		}
	}
}
