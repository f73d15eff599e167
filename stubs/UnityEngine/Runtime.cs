// Stand-in for the Unity engine's runtime services: Time, Input, Application, Screen,
// SystemInfo, PlayerPrefs, Resources and Debug. The host sets them through Engine.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		IPhonePlayer = 8,
		Android = 11,
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled,
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27,
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public struct RaycastHit
	{
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1.0f;
	}

	public static class Input
	{
		internal static bool m_isMouseDown;
		internal static bool m_isMouseUp;
		internal static HashSet<KeyCode> m_heldKeys = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }

		// The host presses with the mouse only: there is no touch screen.
		public static int touchCount
		{
			get { return 0; }
		}
		public static Touch GetTouch( int index)
		{
			throw new System.ArgumentOutOfRangeException( "index", "no touch " + index);
		}
		public static bool GetMouseButtonDown( int button)
		{
			// Unlike Unity, only button 0 can ever be down or up; any other button always gives
			// false.
			return 0 == button && m_isMouseDown;
		}
		public static bool GetMouseButtonUp( int button)
		{
			return 0 == button && m_isMouseUp;
		}
		public static bool GetKey( KeyCode key)
		{
			return m_heldKeys.Contains( key);
		}
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.Android;
		public static int targetFrameRate { get; set; }

		public static void Quit()
		{
			Engine.IsQuitRequested = true;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 640;
		public static int height { get; internal set; } = 1136;
		public static float dpi { get; internal set; } = 320;
		public static int sleepTimeout { get; set; }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "Engine stand-in"; } }
		public static string deviceName { get { return System.Environment.MachineName; } }
		public static string deviceType { get { return "Handheld"; } }
		public static string graphicsDeviceID { get { return "0"; } }
		public static string graphicsDeviceVendorID { get { return "0"; } }
		public static string graphicsDeviceName { get { return "none"; } }
		public static string graphicsDeviceVendor { get { return "none"; } }
		public static string graphicsDeviceVersion { get { return "none"; } }
	}

	// Ints and strings; Save writes them to the file that the host named, which the next start
	// reads back.
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}
		static Store m_store = new Store();
		static string m_file;

		internal static void Open( string file)
		{
			m_file = file;
			m_store = ( null != file && File.Exists( file)) ? JsonSerializer.Deserialize<Store>( File.ReadAllText( file)) : new Store();
		}
		public static void Save()
		{
			if( null != m_file)
			{
				// Unity also writes the prefs when the application quits. Here only this call
				// writes them, so values set after the last Save are not kept for the next start.
				File.WriteAllText( m_file, JsonSerializer.Serialize( m_store));
			}
		}
		public static bool HasKey( string key)
		{
			return m_store.Ints.ContainsKey( key) || m_store.Strings.ContainsKey( key);
		}
		public static int GetInt( string key, int defaultValue = 0)
		{
			int value;
			return m_store.Ints.TryGetValue( key, out value) ? value : defaultValue;
		}
		public static void SetInt( string key, int value)
		{
			// In Unity a key holds one value of one type, so SetString on an int key replaces the
			// int. Here ints and strings sit in separate dictionaries, so one key can hold both.
			m_store.Ints[ key] = value;
		}
		public static string GetString( string key, string defaultValue = "")
		{
			string value;
			return m_store.Strings.TryGetValue( key, out value) ? value : defaultValue;
		}
		public static void SetString( string key, string value)
		{
			m_store.Strings[ key] = value;
		}
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> m_assets = new Dictionary<string, Object>();

		public static T Load<T>( string path) where T : Object
		{
			Object asset;
			return m_assets.TryGetValue( path, out asset) ? asset as T : null;
		}
	}

	public static class Debug
	{
		public static void Log( object message)
		{
			System.Console.WriteLine( message);
		}
	}
}
