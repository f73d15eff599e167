// Stand-in for the Unity engine's scene components: Camera, SpriteRenderer, Sprite, Texture2D
// (blank placeholders, nothing is drawn), AudioSource (prints instead of playing) and the
// EventSystem.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5.0f;
		public float nearClipPlane = 0.3f;

		// The first running camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach( var go in Engine.SceneObjects)
				{
					var camera = go.GetComponent<Camera>();
					if( "MainCamera" == go.tag && null != camera && go.activeInHierarchy && camera.enabled)
					{
						return camera;
					}
				}
				return null;
			}
		}

		// Orthographic: the screen spans twice orthographicSize in height around the camera.
		public Vector3 ScreenToWorldPoint( Vector3 screenPoint)
		{
			float unitsPerPixel = 2 * orthographicSize / Screen.height;
			Vector3 cameraPosition = transform.position;
			return new Vector3( cameraPosition.x + ( screenPoint.x - Screen.width / 2.0f) * unitsPerPixel,
				cameraPosition.y + ( screenPoint.y - Screen.height / 2.0f) * unitsPerPixel,
				cameraPosition.z + screenPoint.z);
		}
	}

	public class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }

		public Texture2D( int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		public Sprite( Texture2D texture)
		{
			this.texture = texture;
		}
	}

	public class SpriteRenderer : Component
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class AudioSource : Behaviour
	{
		public void Play()
		{
			Debug.Log( "AudioSource " + name + " plays");
		}
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1.0f;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; set; }
	}
}
