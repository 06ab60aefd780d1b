using UnityEngine;
using UnityEngine.SocialPlatforms;

// Leaderboards and achievements through Unity's Social API. Found by the tag "SocialInterface".
public class SocialInterface : MonoBehaviour {
	// Leaderboard ids, set in the scene
	public string distanceLeaderboardId = "distance";
	public string coinsLeaderboardId = "coins";
	public string scoreLeaderboardId = "score";

	private DistanceMarkerManager markerManager;

	// Use this for initialization
	void Start () {
		Social.localUser.Authenticate(OnReported);
	}

	public void ShowGUI() {
		Social.ShowLeaderboardUI();
	}

	public void PostToDistanceLeaderboard(long distance) {
		Social.ReportScore(distance, distanceLeaderboardId, OnReported);
	}

	public void PostToCoinsLeaderboard(int coins) {
		Social.ReportScore(coins, coinsLeaderboardId, OnReported);
	}

	public void PostToScoreLeaderboard(int score) {
		Social.ReportScore(score, scoreLeaderboardId, OnReported);
	}

	public void UnlockAchievement(Unlockable unlockable) {
		//GameCircle on Android, Game Center elsewhere
		string achievementId = Application.platform == RuntimePlatform.Android ? unlockable.gameCircleId : unlockable.gameCenterId;
		if(string.IsNullOrEmpty(achievementId)) {
			//No achievement for this objective on this platform
			return;
		}
		Social.ReportProgress(achievementId, 100.0, OnReported);
	}

	//Loads the distance leaderboard and hands the other players' distances to the marker manager
	public void GetFriendDistances(DistanceMarkerManager manager) {
		markerManager = manager;
		Social.LoadScores(distanceLeaderboardId, OnDistancesLoaded);
	}

	void OnDistancesLoaded(IScore[] scores) {
		markerManager.ClearFriendLocations();
		foreach(IScore score in scores) {
			if(score.userID == Social.localUser.id) {
				continue;
			}
			DistanceMarkerManager.MarkerLocation location = new DistanceMarkerManager.MarkerLocation();
			location.Distance = score.value;
			location.Name = FriendName(score.userID);
			location.IsPlayer = false;
			markerManager.DistanceLoaded(location);
		}
		markerManager.DistanceLoadingFinished();
	}

	string FriendName(string userID) {
		foreach(IUserProfile friend in Social.localUser.friends) {
			if(friend.id == userID) {
				return friend.userName;
			}
		}
		return userID;
	}

	void OnReported(bool success) {
		if(!success) {
			Debug.Log("Social platform: not signed in or the report failed");
		}
	}
}
