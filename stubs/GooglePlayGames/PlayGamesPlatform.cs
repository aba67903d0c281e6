// Stand-in for the Google Play Games service: sign-in always succeeds, and a score reported while
// signed in is kept on its leaderboard; one reported while signed out is refused.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();
		/// <summary>
		/// The last score kept on each leaderboard, by its id.
		/// </summary>
		public readonly Dictionary<string, long> leaderboards = new Dictionary<string, long>();
		bool signedIn;

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		/// <summary>
		/// The platform is its own local user.
		/// </summary>
		public ILocalUser localUser { get { return this; } }

		public void Authenticate(Action<bool> callback)
		{
			signedIn = true;
			callback(true);
		}

		public void SignOut()
		{
			signedIn = false;
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (signedIn) leaderboards[board] = score;
			callback(signedIn);
		}
	}
}
