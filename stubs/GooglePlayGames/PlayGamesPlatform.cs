// Stand-in for the Google Play Games plug-in: Activate installs a local sign-in platform as Social's active one.
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : Local
	{
		public static bool DebugLogEnabled;

		public static PlayGamesPlatform Instance { get; private set; }

		protected override string platformName
		{
			get { return "Google Play Games"; }
		}

		public static PlayGamesPlatform Activate()
		{
			if (Instance == null)
			{
				Instance = new PlayGamesPlatform();
			}
			Social.Active = Instance;
			return Instance;
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	internal static class NamespaceMarker
	{
	}
}
