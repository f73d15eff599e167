// The engine's part that Unity's scene files would play: the Init and main scenes and the
// prefabs, built in code with blank placeholders where the game has art.
using System;
using System.Collections.Generic;
using UnityEngine;
using PelbeLor;
using PelbeLor.Library;

public static class Scenes
{
	// Buttons whose handler is not "OnClick" and their own name.
	static readonly Dictionary<string, string> m_kHandlerNames = new Dictionary<string, string>
	{
		{ "UIStage/PanelLocked/BtUnlock", "OnClickUnlock" },
		{ "UIGameService/BtLeaderboards", "OnClickBtLeaderboard" },
		{ "UIGameService/BtAchievements", "OnClickBtAcheievement" },
	};

	// The Initializer with its inspector values as the game ships them (made-up ids).
	public static void LoadInit()
	{
		var initializer = new GameObject( "Initializer").AddComponent<Initializer>();
		initializer.UseGoogleAdmob = true;
		initializer.AdMobBannerAndroidId = "android-banner-0001";
		initializer.AdMobInterstitalAndroidId = "android-interstitial-0001";
		initializer.AdMobBannerIOSId = "ios-banner-0001";
		initializer.AdMobInterstitalIOSId = "ios-interstitial-0001";
		initializer.UseChartBoost = true;
		initializer.UseGoogleAnalytics = true;
		initializer.UseGameService = true;
		initializer.AchievementList = idList( "clear10", "clear25", "clear50", "clear75", "clear100");
		initializer.LeaderBoardList = idList( "toplevels", "totalattempts");
	}
	static List<DRABEROPlatformIdData> idList( params string[] keys)
	{
		return new List<string>( keys).ConvertAll( ( x) => new DRABEROPlatformIdData { Key = x, AndroidId = "android-" + x, IOSId = "ios-" + x });
	}

	public static void LoadMain()
	{
		addPrefabs();

		var camera = new GameObject( "Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().orthographicSize = 5.68f;
		camera.transform.position = new Vector3( 0, 0, -10);

		var uiRoot = new GameObject( "UI Root");
		uiRoot.AddComponent<UIPanel>().width = 640;
		var uiCamera = add( uiRoot.transform, "Camera");
		UICamera.currentCamera = uiCamera.AddComponent<Camera>();
		uiCamera.AddComponent<UICamera>();
		var title = panel<UITitle>( uiRoot, true, "BtPlay", "BtSound/Disabled", "BtGameService/LbGameService", "BtWatch", "BtRestorePurchase", "LbCredit");
		tween( title, new Vector3( 0, 0), new Vector3( 0, 1136));
		var stage = panel<UIStage>( uiRoot, true, "BtLeft", "BtRight", "BtBack", "GridStage", "PanelLocked/BtUnlock");
		tween( stage, new Vector3( 0, -1136), new Vector3( 0, 0));
		stage.transform.localPosition = new Vector3( 0, -1136);
		panel<UIFade>( uiRoot, false, "Fade/LbMessage");
		panel<UIGame>( uiRoot, false, "TopLeft/LbTotalAttempts", "TopRight/BtHint", "TopRight/BtPause");
		panel<UIPause>( uiRoot, false, "Bg", "BtPause", "BtResume").AddComponent<PopUpResize>();
		panel<UIExit>( uiRoot, false, "Bg", "BtExit", "BtResume").AddComponent<PopUpResize>();
		panel<UIGameService>( uiRoot, false, "Bg", "LbTitle", "BtLeaderboards/Icon", "BtAchievements/Icon").AddComponent<PopUpResize>();
		panel<UIClear>( uiRoot, false, "Bg", "LbTitle", "BtShare", "BtReplay", "BtPlay").AddComponent<PopUpResize>();
		title.transform.FindChild( "LbCredit").GetComponent<UILabel>().text = "Credits";

		var soundRoot = new GameObject( "Sound Root");
		for( int i = 1; i <= 5; ++i)
		{
			add( soundRoot.transform, "Fx/Fx" + i).AddComponent<AudioSource>();
		}

		new GameObject( "BtTouch").AddComponent<TouchAllObject>();

		var character = new GameObject( "Character");
		character.transform.position = new Vector3( 0, -3);
		character.AddComponent<CircleCollider2D>().radius = 0.5f;
		character.AddComponent<SpriteRenderer>().sprite = blankSprite( 100, 100);
		character.AddComponent<Character>();

		new GameObject( "GameMain").AddComponent<GameMain>();
	}

	static void addPrefabs()
	{
		var btStage = new GameObject( "BtStage");
		var button = btStage.AddComponent<UIButton>();
		button.onClick.Add( btStage.AddComponent<UIBtStage>().OnClickBt);
		add( btStage.transform, "LbStage").AddComponent<UILabel>();
		Engine.AddResource( "UI/BtStage", btStage);

		var shadow = new GameObject( "Shadow");
		var shadowRenderer = shadow.AddComponent<SpriteRenderer>();
		shadowRenderer.sprite = blankSprite( 100, 100);
		shadowRenderer.color = new Color( 1, 1, 1, 0.5f);
		shadow.AddComponent<Shadow>();
		Engine.AddResource( "Character/Shadow", shadow);

		// One placeholder layout for every stage: a bouncing block that the player waits out by
		// holding, a turning block beside the path, and the finish line beyond them.
		var stage = new GameObject( "Stage");
		stage.AddComponent<Stage>();
		var block = part( stage, "Block1", "Block", new Vector3( -2.6f, 2.0f), new Vector3( 1.2f, 0.3f));
		block.AddComponent<Block1>().m_speedX = 0.026f;
		var rotation = part( stage, "Rotation", "Block", new Vector3( -2.0f, 4.0f), new Vector3( 1.2f, 0.3f));
		rotation.AddComponent<Rotation>();
		part( stage, "FinishLine", "FinishLine", new Vector3( 0, 6.0f), new Vector3( 6.4f, 0.2f));
		for( int i = 1; i <= LogicConstants.kMaxStage; ++i)
		{
			Engine.AddResource( "Stage/Stage" + i, stage);
		}

		foreach( string icon in new string[] { "google_leaderboard", "google_acheivement", "gamecenter_leaderboard", "gamecenter_acheievement" })
		{
			Engine.AddResource( icon, blankSprite( 96, 96));
		}
	}
	static GameObject part( GameObject stage, string name, string tag, Vector3 position, Vector3 scale)
	{
		var go = add( stage.transform, name);
		go.tag = tag;
		go.transform.localPosition = position;
		go.transform.localScale = scale;
		go.AddComponent<BoxCollider2D>();
		go.AddComponent<SpriteRenderer>().sprite = blankSprite( 100, 100);
		return go;
	}

	static Sprite blankSprite( int width, int height)
	{
		return new Sprite( new Texture2D( width, height));
	}

	// Adds each object of a slash path under parent, where it is missing, and returns the last;
	// onAdded gets each new one with its path.
	static GameObject add( Transform parent, string path, Action<GameObject, string> onAdded = null)
	{
		string pathSoFar = parent.name;
		foreach( string name in path.Split( '/'))
		{
			pathSoFar += "/" + name;
			var child = parent.FindChild( name);
			if( null == child)
			{
				child = new GameObject( name).transform;
				child.parent = parent;
				child.localPosition = new Vector3( 0, 0);
				onAdded?.Invoke( child.gameObject, pathSoFar);
			}
			parent = child;
		}
		return parent.gameObject;
	}

	// A panel under UI Root with its script and children; widgets follow their names' prefixes,
	// and each button is wired to the panel's method that its name names.
	static GameObject panel<T>( GameObject uiRoot, bool isActive, params string[] paths) where T : MonoBehaviour
	{
		var go = add( uiRoot.transform, typeof( T).Name);
		go.SetActive( isActive);
		var script = go.AddComponent<T>();
		foreach( string path in paths)
		{
			add( go.transform, path, ( child, childPath) => widget( child, script, childPath));
		}
		return go;
	}
	static void widget( GameObject go, MonoBehaviour script, string path)
	{
		string name = go.name;
		if( name.StartsWith( "Bt"))
		{
			string handler;
			if( false == m_kHandlerNames.TryGetValue( path, out handler))
			{
				handler = "OnClick" + name;
			}
			go.AddComponent<UIButton>().onClick.Add( (Action)Delegate.CreateDelegate( typeof( Action), script, handler));
		}
		else if( name.StartsWith( "Lb"))
		{
			go.AddComponent<UILabel>();
		}
		else if( "GridStage" == name)
		{
			var grid = go.AddComponent<UIGrid>();
			grid.cellWidth = 110;
			grid.cellHeight = 110;
		}
		else if( "PanelLocked" == name)
		{
			go.AddComponent<UIPanel>();
		}
		else if( false == name.StartsWith( "Top"))
		{
			var sprite = go.AddComponent<UI2DSprite>();
			sprite.sprite2D = blankSprite( 600, 400);
			sprite.MakePixelPerfect();
		}
	}
	static void tween( GameObject go, Vector3 from, Vector3 to)
	{
		var tweenPosition = go.AddComponent<TweenPosition>();
		tweenPosition.from = from;
		tweenPosition.to = to;
	}
}
