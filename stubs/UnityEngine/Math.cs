// Stand-in for the Unity engine's value types: vectors, a rotation about z, colours, bounds,
// Mathf and Random.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2( float x, float y)
		{
			this.x = x;
			this.y = y;
		}
		public static implicit operator Vector3( Vector2 v)
		{
			return new Vector3( v.x, v.y, 0);
		}
		public static implicit operator Vector2( Vector3 v)
		{
			return new Vector2( v.x, v.y);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3( float x, float y)
		{
			this.x = x;
			this.y = y;
			this.z = 0;
		}
		public Vector3( float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 operator +( Vector3 a, Vector3 b)
		{
			return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z);
		}
		public static Vector3 operator -( Vector3 a, Vector3 b)
		{
			return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z);
		}
		/// <summary>
		/// Unity's == treats two vectors as equal when they differ by less than a small tolerance.
		/// This stub needs every component to match exactly.
		/// </summary>
		public static bool operator ==( Vector3 a, Vector3 b)
		{
			return a.x == b.x && a.y == b.y && a.z == b.z;
		}
		public static bool operator !=( Vector3 a, Vector3 b)
		{
			return !( a == b);
		}
		public override bool Equals( object o)
		{
			return o is Vector3 && this == (Vector3)o;
		}
		public override int GetHashCode()
		{
			return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode();
		}
		internal static Vector3 RotateZ( Vector3 v, float degrees)
		{
			double radians = degrees * System.Math.PI / 180.0;
			float cos = (float)System.Math.Cos( radians);
			float sin = (float)System.Math.Sin( radians);
			return new Vector3( v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
		}
	}

	// Only a rotation about z, the one that 2D scripts use; the default is no rotation.
	public struct Quaternion
	{
		internal float m_angleZ;

		internal Quaternion( float angleZ)
		{
			m_angleZ = angleZ;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public static Color white
		{
			get { return new Color( 1, 1, 1, 1); }
		}
		public Color( float r, float g, float b) : this( r, g, b, 1)
		{
		}
		public Color( float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds( Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}
	}

	public static class Mathf
	{
		public static int Abs( int value)
		{
			return System.Math.Abs( value);
		}
		public static float Abs( float value)
		{
			return System.Math.Abs( value);
		}
	}

	public static class Random
	{
		static System.Random m_random = new System.Random();

		public static float Range( float min, float max)
		{
			// Unity's float Range can return max itself. NextDouble stays below 1, so here max can
			// come only from float rounding.
			return min + (float)m_random.NextDouble() * ( max - min);
		}
	}
}
