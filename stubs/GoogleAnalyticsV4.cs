// Stand-in for the Google Analytics V4 plugin: prints the session it starts.
public class GoogleAnalyticsV4
{
	static GoogleAnalyticsV4 m_instance = new GoogleAnalyticsV4();

	public static GoogleAnalyticsV4 getInstance()
	{
		return m_instance;
	}
	public void StartSession()
	{
		System.Console.WriteLine( "Google Analytics session starts");
	}
}
