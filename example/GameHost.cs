// The engine's running part: loads the scenes, runs frames at a fixed 1/60 s and does what a
// player does (buttons, presses on the play area, the back key, the app going away).
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public class GameHost
{
	public const float kFrameTime = 1.0f / 60.0f;
	// SystemManager takes one back press at most every 0.2 s of real time.
	static readonly TimeSpan m_kBackPace = TimeSpan.FromSeconds( 0.21);

	DateTime m_lastBackTime = DateTime.MinValue;

	public static GameHost Start( RuntimePlatform platform, string prefsFile, int width = 640, int height = 1136, float dpi = 320)
	{
		Engine.Reset( platform, width, height, dpi, prefsFile);
		Scenes.LoadInit();
		Engine.Step( kFrameTime);
		Scenes.LoadMain();
		return new GameHost();
	}

	public bool IsRunning
	{
		get { return false == Engine.IsQuitRequested; }
	}

	public void Wait( int frames)
	{
		for( int i = 0; i < frames && true == IsRunning; ++i)
		{
			Engine.Step( kFrameTime);
		}
	}

	// Presses a button under UI Root; a button on a hidden panel or a disabled one does nothing.
	public void Click( string path)
	{
		Transform target = GameObject.Find( "UI Root").transform.FindChild( path);
		press( ( null == target) ? null : target.GetComponent<UIButton>(), path);
	}
	public void ClickStage( int stage)
	{
		UIBtStage btStage = StageButtons().Find( ( x) => stage == x.Stage);
		press( ( null == btStage) ? null : btStage.GetComponent<UIButton>(), "stage " + stage);
	}
	void press( UIButton button, string what)
	{
		if( null == button)
		{
			Console.WriteLine( "error: no button " + what);
		}
		else if( false == isVisible( button.gameObject) || false == button.isEnabled)
		{
			Console.WriteLine( what + " can't be pressed now");
		}
		else
		{
			button.Click();
		}
	}

	public void Down()
	{
		Engine.PressMouse( new Vector3( Screen.width / 2, Screen.height / 2));
		Wait( 1);
	}
	public void Up()
	{
		Engine.ReleaseMouse( new Vector3( Screen.width / 2, Screen.height / 2));
		Wait( 1);
	}
	public void Back()
	{
		TimeSpan sinceLast = DateTime.UtcNow - m_lastBackTime;
		if( sinceLast < m_kBackPace)
		{
			Thread.Sleep( m_kBackPace - sinceLast);
		}
		Engine.HoldKey( KeyCode.Escape, true);
		Wait( 1);
		m_lastBackTime = DateTime.UtcNow;
		Engine.HoldKey( KeyCode.Escape, false);
	}
	public void Pause()
	{
		Engine.SendApplicationPause( true);
	}
	public void Resume()
	{
		Engine.SendApplicationPause( false);
	}
	public void Quit()
	{
		Engine.Quit();
	}

	// What the player sees: each visible panel with its buttons, icons and labels, the enabled
	// stage buttons, then the game's state.
	public string Show()
	{
		var lines = new List<string>();
		Transform uiRoot = GameObject.Find( "UI Root").transform;
		for( int i = 0; i < uiRoot.childCount; ++i)
		{
			Transform panel = uiRoot.GetChild( i);
			if( null != panel.GetComponent<UIBase>() && true == isVisible( panel.gameObject))
			{
				var parts = new List<string>();
				describe( panel, string.Empty, parts);
				lines.Add( panel.name + ": " + string.Join( ", ", parts));
			}
		}
		lines.Add( "state " + GameManager.Instance.GetState() + ", stage " + GameManager.Instance.GetCurrentStage() + ", sound " + ( 0 < AudioListener.volume ? "on" : "off"));
		return string.Join( Environment.NewLine, lines);
	}
	void describe( Transform parent, string prefix, List<string> parts)
	{
		var enabledStages = new List<int>();
		for( int i = 0; i < parent.childCount; ++i)
		{
			Transform child = parent.GetChild( i);
			if( false == child.gameObject.activeSelf)
			{
				continue;
			}
			var button = child.GetComponent<UIButton>();
			var btStage = child.GetComponent<UIBtStage>();
			if( null != btStage)
			{
				if( true == button.isEnabled)
				{
					enabledStages.Add( btStage.Stage);
				}
				continue;
			}
			if( null != child.GetComponent<UILabel>())
			{
				parts.Add( prefix + child.name + " \"" + child.GetComponent<UILabel>().text + "\"");
			}
			else if( null != button || null != child.GetComponent<UI2DSprite>())
			{
				parts.Add( prefix + child.name + (( null != button && false == button.isEnabled) ? " (disabled)" : string.Empty));
			}
			describe( child, prefix + child.name + "/", parts);
		}
		if( 0 < enabledStages.Count)
		{
			parts.Add( "stages " + string.Join( " ", enabledStages));
		}
	}

	public List<UIBtStage> StageButtons()
	{
		var result = new List<UIBtStage>();
		Transform grid = GameObject.Find( "UI Root").transform.FindChild( "UIStage/GridStage");
		for( int i = 0; i < grid.childCount; ++i)
		{
			result.Add( grid.GetChild( i).GetComponent<UIBtStage>());
		}
		return result;
	}

	// A panel is visible while it is active and slid to y 0; anything under it while active.
	static bool isVisible( GameObject go)
	{
		Transform panel = go.transform;
		while( "UI Root" != panel.parent.name)
		{
			panel = panel.parent;
		}
		return go.activeInHierarchy && 0.0f == panel.localPosition.y;
	}

	// Runs one command line; false once the game has ended.
	public bool Run( string line)
	{
		string[] words = line.Trim().Split( ' ', 2, StringSplitOptions.RemoveEmptyEntries);
		int number = 0;
		bool hasNumber = 2 == words.Length && int.TryParse( words[ 1], out number);
		switch( 0 == words.Length ? string.Empty : words[ 0])
		{
		case "": break;
		case "click" when 2 == words.Length: Click( words[ 1]); break;
		case "stage" when true == hasNumber: ClickStage( number); break;
		case "wait" when true == hasNumber: Wait( number); break;
		case "down": Down(); break;
		case "up": Up(); break;
		case "back": Back(); break;
		case "pause": Pause(); break;
		case "resume": Resume(); break;
		case "show": Console.WriteLine( Show()); break;
		case "quit": return false;
		default: Console.WriteLine( "error: unknown command: " + line); break;
		}
		return IsRunning;
	}
}
