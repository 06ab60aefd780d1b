// Stand-in for Unity 4's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms): a local platform with one
// local user and no network. Authenticating succeeds at once; scores and achievements reported are kept in memory
// for the process, and scores are loaded back from there. Only the members the game calls.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		private static readonly LocalUser user = new LocalUser();
		// leaderboard id -> user id -> best score
		private static readonly Dictionary<string, Dictionary<string, long>> boards = new Dictionary<string, Dictionary<string, long>>();
		// achievement id -> percent done
		private static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

		// host: the achievements reported, with their progress (not Unity API; the tests read it).
		public static IDictionary<string, double> reportedAchievements
		{
			get { return achievements; }
		}

		public static ILocalUser localUser
		{
			get { return user; }
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!user.authenticated)
			{
				Report(callback, false);
				return;
			}
			Dictionary<string, long> scores;
			if (!boards.TryGetValue(board, out scores))
			{
				scores = new Dictionary<string, long>();
				boards[board] = scores;
			}
			long best;
			if (!scores.TryGetValue(user.id, out best) || score > best)
			{
				scores[user.id] = score;
			}
			Report(callback, true);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (!user.authenticated)
			{
				Report(callback, false);
				return;
			}
			double done;
			if (!achievements.TryGetValue(achievementID, out done) || progress > done)
			{
				achievements[achievementID] = progress;
			}
			Report(callback, true);
		}

		public static void LoadScores(string board, Action<IScore[]> callback)
		{
			List<IScore> loaded = new List<IScore>();
			Dictionary<string, long> scores;
			if (user.authenticated && boards.TryGetValue(board, out scores))
			{
				foreach (KeyValuePair<string, long> entry in scores)
				{
					loaded.Add(new Score(entry.Key, entry.Value));
				}
			}
			if (callback != null)
			{
				callback(loaded.ToArray());
			}
		}

		public static void ShowLeaderboardUI()
		{
			// Nothing is drawn.
		}

		private static void Report(Action<bool> callback, bool success)
		{
			if (callback != null)
			{
				callback(success);
			}
		}

		private sealed class LocalUser : ILocalUser
		{
			private bool signedIn;

			public void Authenticate(Action<bool> callback)
			{
				signedIn = true;
				Report(callback, true);
			}

			public bool authenticated
			{
				get { return signedIn; }
			}

			public IUserProfile[] friends
			{
				get { return new IUserProfile[0]; }
			}

			public string id
			{
				get { return "0"; }
			}

			public string userName
			{
				get { return "Local User"; }
			}
		}

		private sealed class Score : IScore
		{
			private readonly string user;
			private readonly long score;

			public Score(string userID, long value)
			{
				user = userID;
				score = value;
			}

			public string userID
			{
				get { return user; }
			}

			public long value
			{
				get { return score; }
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string id { get; }
		string userName { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		IUserProfile[] friends { get; }
	}

	public interface IScore
	{
		string userID { get; }
		long value { get; }
	}
}
