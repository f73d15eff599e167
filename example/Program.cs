// Starts the game as the engine would and reads one command a line from standard input.
// Options: --platform Android|IPhonePlayer, --prefs FILE, --width N, --height N, --dpi N.
using System;
using UnityEngine;

public static class Program
{
	public static int Main( string[] args)
	{
		var platform = RuntimePlatform.Android;
		string prefsFile = "playerprefs.json";
		int width = 640;
		int height = 1136;
		float dpi = 320;
		for( int i = 0; i + 1 < args.Length; i += 2)
		{
			switch( args[ i])
			{
			case "--platform": platform = Enum.Parse<RuntimePlatform>( args[ i + 1]); break;
			case "--prefs": prefsFile = args[ i + 1]; break;
			case "--width": width = int.Parse( args[ i + 1]); break;
			case "--height": height = int.Parse( args[ i + 1]); break;
			case "--dpi": dpi = float.Parse( args[ i + 1]); break;
			default: Console.Error.WriteLine( "unknown option " + args[ i]); return 2;
			}
		}

		GameHost host = GameHost.Start( platform, prefsFile, width, height, dpi);
		string line;
		while( null != ( line = Console.ReadLine()))
		{
			try
			{
				if( false == host.Run( line))
				{
					break;
				}
			}
			catch( Exception e)
			{
				Console.WriteLine( "error: " + e);
			}
		}
		host.Quit();
		return 0;
	}
}
