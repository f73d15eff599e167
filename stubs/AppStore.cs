// Stand-in for the platform's app store billing. It answers unpaid, so a purchase fails and a
// restore finds nothing; only a test's own call may set it to pay. It answers in the next frame,
// as the store's dialog would.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AppStore
{
	static HashSet<string> m_owned = new HashSet<string>();

	// Set only by a test; a product bought while it pays stays owned for the rest of the run.
	public static bool IsPaying { get; set; }

	public static void Reset()
	{
		IsPaying = false;
		m_owned.Clear();
	}
	public static void Purchase( string productId, Action<string, bool> onResult)
	{
		Console.WriteLine( "App store: purchase of " + productId + ( IsPaying ? " paid" : " refused, unpaid"));
		if( true == IsPaying)
		{
			m_owned.Add( productId);
		}
		bool isPaid = IsPaying;
		Engine.RunNextFrame( () => onResult( productId, isPaid));
	}
	public static void Restore( Action<string> onRestored)
	{
		Console.WriteLine( "App store: restores " + m_owned.Count + " product(s)");
		var owned = new List<string>( m_owned);
		Engine.RunNextFrame( () => owned.ForEach( onRestored));
	}
}
