// Stand-in for Unity's social platform (UnityEngine.Social, UnityEngine.SocialPlatforms): no signed-in user; sign-in and reports answer false.
using System;
using Services;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string id { get; }
		string userName { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class NoUser : ILocalUser
		{
			public bool authenticated { get { return false; } }
			public string id { get { return ""; } }
			public string userName { get { return ""; } }

			/// <summary>
			/// Always fails one frame later, and the user never becomes authenticated; in Unity the
			/// outcome comes from the active social platform.
			/// </summary>
			public void Authenticate(Action<bool> callback)
			{
				ServiceLog.Write("[Social] Authenticate -> false");
				if (callback != null) Later.Frames(1, () => callback(false));
			}
		}

		static readonly ILocalUser user = new NoUser();

		public static ILocalUser localUser { get { return user; } }

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			ServiceLog.Write("[Social] ReportScore " + score + " " + board + " -> false");
			if (callback != null) Later.Frames(1, () => callback(false));
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			ServiceLog.Write("[Social] ReportProgress " + achievementID + " " + progress + " -> false");
			if (callback != null) Later.Frames(1, () => callback(false));
		}
	}
}
