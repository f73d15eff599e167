// Stand-in for the Unity engine's 2D trigger colliders: circles and boxes in world space, scaled
// and rotated with their transforms, and OnTriggerEnter2D when two start to overlap.
using System.Collections.Generic;

namespace UnityEngine
{
	public abstract class Collider2D : Behaviour
	{
		internal static HashSet<(Collider2D, Collider2D)> m_contacts = new HashSet<(Collider2D, Collider2D)>();

		public bool OverlapPoint( Vector2 point)
		{
			return distanceTo( point) <= 0;
		}

		// How far a world point lies outside the shape (zero or less inside).
		internal abstract float distanceTo( Vector2 point);
		internal abstract bool overlaps( Collider2D other);

		internal static void Step( IEnumerable<GameObject> sceneObjects)
		{
			var colliders = new List<Collider2D>();
			foreach( var go in sceneObjects)
			{
				foreach( var component in go.m_components)
				{
					if( component is Collider2D && go.activeInHierarchy && ( component as Collider2D).enabled)
					{
						colliders.Add( (Collider2D)component);
					}
				}
			}
			var contacts = new HashSet<(Collider2D, Collider2D)>();
			var entered = new List<(Collider2D, Collider2D)>();
			for( int i = 0; i < colliders.Count; ++i)
			{
				for( int j = i + 1; j < colliders.Count; ++j)
				{
					var pair = ( colliders[ i], colliders[ j]);
					// Unity sends OnTriggerEnter2D only when one collider is a trigger and a
					// Rigidbody2D takes part, and it also sends stay and exit messages. This stub
					// sends only the enter message, for every newly overlapping pair of enabled
					// colliders.
					if( true == colliders[ i].overlaps( colliders[ j]))
					{
						contacts.Add( pair);
						if( false == m_contacts.Contains( pair))
						{
							entered.Add( pair);
						}
					}
				}
			}
			m_contacts = contacts;
			foreach( var pair in entered)
			{
				Engine.SendToAll( pair.Item1.gameObject, "OnTriggerEnter2D", pair.Item2);
				Engine.SendToAll( pair.Item2.gameObject, "OnTriggerEnter2D", pair.Item1);
			}
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal float worldRadius
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				return radius * System.Math.Max( System.Math.Abs( scale.x), System.Math.Abs( scale.y));
			}
		}
		internal override float distanceTo( Vector2 point)
		{
			// Unity colliders also have an offset from their transform. This stub has none, so
			// every shape is centred on transform.position.
			Vector3 offset = (Vector3)point - transform.position;
			return (float)System.Math.Sqrt( offset.x * offset.x + offset.y * offset.y) - worldRadius;
		}
		internal override bool overlaps( Collider2D other)
		{
			return other.distanceTo( transform.position) <= worldRadius;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2( 1, 1);

		Vector2 halfSize
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				return new Vector2( System.Math.Abs( size.x * scale.x) / 2, System.Math.Abs( size.y * scale.y) / 2);
			}
		}
		internal override float distanceTo( Vector2 point)
		{
			Vector3 local = Vector3.RotateZ( (Vector3)point - transform.position, -transform.worldAngleZ);
			float outX = System.Math.Abs( local.x) - halfSize.x;
			float outY = System.Math.Abs( local.y) - halfSize.y;
			if( outX <= 0 && outY <= 0)
			{
				return System.Math.Max( outX, outY);
			}
			outX = System.Math.Max( outX, 0);
			outY = System.Math.Max( outY, 0);
			return (float)System.Math.Sqrt( outX * outX + outY * outY);
		}
		Vector2[] corners()
		{
			var result = new Vector2[ 4];
			for( int i = 0; i < 4; ++i)
			{
				var corner = new Vector3( ( i < 2 ? 1 : -1) * halfSize.x, ( i % 2 == 0 ? 1 : -1) * halfSize.y);
				result[ i] = transform.position + Vector3.RotateZ( corner, transform.worldAngleZ);
			}
			return result;
		}
		// Two boxes overlap unless an axis of either one separates them.
		internal override bool overlaps( Collider2D other)
		{
			if( other is CircleCollider2D)
			{
				return other.overlaps( this);
			}
			var box = (BoxCollider2D)other;
			return false == separates( this, box) && false == separates( box, this);
		}
		static bool separates( BoxCollider2D axesOf, BoxCollider2D other)
		{
			float angle = axesOf.transform.worldAngleZ;
			foreach( var axis in new Vector3[] { Vector3.RotateZ( new Vector3( 1, 0), angle), Vector3.RotateZ( new Vector3( 0, 1), angle) })
			{
				float minA = float.MaxValue, maxA = float.MinValue, minB = float.MaxValue, maxB = float.MinValue;
				foreach( var corner in axesOf.corners())
				{
					float value = corner.x * axis.x + corner.y * axis.y;
					minA = System.Math.Min( minA, value);
					maxA = System.Math.Max( maxA, value);
				}
				foreach( var corner in other.corners())
				{
					float value = corner.x * axis.x + corner.y * axis.y;
					minB = System.Math.Min( minB, value);
					maxB = System.Math.Max( maxB, value);
				}
				if( maxA < minB || maxB < minA)
				{
					return true;
				}
			}
			return false;
		}
	}
}
