namespace PelbeLor.Library
{
	/// <summary>
	/// A key that the game uses, with the game service's id for it on each platform.
	/// </summary>
	[System.Serializable]
	public class DRABEROPlatformIdData
	{
		public string Key;
		public string AndroidId;
		public string IOSId;
	}
}
