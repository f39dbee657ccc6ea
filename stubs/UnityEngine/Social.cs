// Stand-in for Unity's Social API: the active platform (a local one until another is installed) signs the local user in, logs reported scores and its boards.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		static ISocialPlatform active;

		public static ISocialPlatform Active
		{
			get
			{
				if (active == null)
				{
					active = new Local();
				}
				return active;
			}
			set { active = value; }
		}

		public static ILocalUser localUser
		{
			get { return Active.localUser; }
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Active.ReportScore(score, board, callback);
		}

		public static void ShowLeaderboardUI()
		{
			Active.ShowLeaderboardUI();
		}

		public static void ShowAchievementsUI()
		{
			Active.ShowAchievementsUI();
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowLeaderboardUI();
		void ShowAchievementsUI();
	}

	/// <summary>
	/// Unity's ILocalUser also has userName, id, friends and underage, and its ISocialPlatform
	/// loads scores and achievements; here there is only sign-in, score reports and the two UI
	/// calls.
	/// </summary>
	public class Local : ISocialPlatform, ILocalUser
	{
		public bool authenticated { get; private set; }

		public ILocalUser localUser
		{
			get { return this; }
		}

		protected virtual string platformName
		{
			get { return "Local"; }
		}

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Debug.Log(platformName + ": local user signed in");
			if (callback != null)
			{
				callback(true);
			}
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (authenticated)
			{
				Debug.Log(platformName + ": score " + score + " reported to " + board);
			}
			if (callback != null)
			{
				callback(authenticated);
			}
		}

		public void ShowLeaderboardUI()
		{
			Debug.Log(platformName + ": leaderboard UI shown");
		}

		public void ShowAchievementsUI()
		{
			Debug.Log(platformName + ": achievements UI shown");
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	internal static class NamespaceMarker
	{
	}
}
