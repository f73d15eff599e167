using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true)]

// Starts the game as the example does, with its own PlayerPrefs file and the printed output
// captured.
public sealed class Play : IDisposable
{
	// Frames from a stage button until play starts (fade in, "Level N", fade out).
	public const int kFramesToPlay = 95;

	readonly TextWriter m_console = Console.Out;
	readonly StringWriter m_output = new StringWriter();
	readonly string m_prefsFile = Path.Combine( Path.GetTempPath(), Guid.NewGuid() + ".json");
	readonly RuntimePlatform m_platform;
	public GameHost Host;

	public Play( RuntimePlatform platform = RuntimePlatform.Android)
	{
		m_platform = platform;
		Console.SetOut( m_output);
		AppStore.Reset();
		Host = GameHost.Start( platform, m_prefsFile);
	}

	// Quits as the player would and starts again on the same saved PlayerPrefs.
	public void Restart()
	{
		Host.Quit();
		Host = GameHost.Start( m_platform, m_prefsFile);
	}

	// What was printed since the last call.
	public string Output()
	{
		string text = m_output.ToString();
		m_output.GetStringBuilder().Clear();
		return text;
	}

	public string Show()
	{
		return Host.Show();
	}

	public void ClearStages( int count)
	{
		for( int stage = 1; stage <= count; ++stage)
		{
			UserManager.Instance.ClearStage( stage);
		}
	}

	// From the title through the list to play on the stage.
	public void StartStage( int stage)
	{
		Host.Click( "UITitle/BtPlay");
		Host.ClickStage( stage);
		Host.Wait( kFramesToPlay);
	}

	// Holds while the bouncing block passes, then runs to the finish line.
	public void ClearPlayingStage()
	{
		Host.Wait( 55);
		Host.Down();
		Host.Wait( 60);
		Host.Up();
		Host.Wait( 200);
	}

	public void Dispose()
	{
		Console.SetOut( m_console);
		File.Delete( m_prefsFile);
	}
}
