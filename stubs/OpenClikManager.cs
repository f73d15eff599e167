// Stand-in for the OpenClik ad plugin on iPhone: the full-screen ad loads when it is waited
// for, and showing it prints.
using System;

public class OpenClikManager
{
	public enum AdType
	{
		FullScreen,
	}

	public static readonly OpenClikManager instance = new OpenClikManager();

	public bool IsAdReady { get; private set; }

	public void Show( AdType type)
	{
		Console.WriteLine( "OpenClik " + type + " ad shows");
	}
	public void CallWhenAdIsReady( Action<bool> callback, float timeout)
	{
		Console.WriteLine( "OpenClik loads an ad, waiting up to " + timeout + " s");
		IsAdReady = true;
		callback( IsAdReady);
	}
}
