using UnityEngine;
using System.Collections.Generic;

public class DistanceMarkerManager : MonoBehaviour {
	public class MarkerLocation : System.IComparable {
		private bool isPlayer;
		private float distance;
		private string name;


		public MarkerLocation() {}
		public bool IsPlayer {
			get { return isPlayer; }
			set { isPlayer = value; }
		}
		public float Distance {
			get { return distance; }
			set { distance = value; }
		}
		public string Name {
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// Sorts ascending by Distance; a null or non-marker argument ranks below this one.
		/// </summary>
		public int CompareTo(object obj) {
			if(obj == null) {
				//No object, so we're bigger
				return 1;
			}
			MarkerLocation testLocation = obj as MarkerLocation;
			if(testLocation == null) {
				//Invalid object type, so whatever, we're bigger.
				return 1;
			}
			if(testLocation.distance < distance) {
				//Other marker is closer, so we're bigger (being placed later in list)
				return 1;
			}
			else if(testLocation.distance > distance) {
				//Other marker is further, so we're smaller (being placed earlier in list)
				return -1;
			}
			//Same distance, so we're same
			return 0;
		}
	}

	private List<MarkerLocation> flagLocations;
	private List<MarkerLocation> storedFlagLocations;

	private int currentIndex;
	public GameObject playerMarkerPrefab;
	public GameObject friendMarkerPrefab;

	private float currentDistance;
	private bool friendsLoaded;

	// Use this for initialization
	void Start () {
		friendsLoaded = false;
	}

	/// <summary>
	/// A negative distance makes DistanceLoadingFinished drop results that arrive after the run
	/// ended.
	/// </summary>
	public void SetNotPlaying() {
		currentDistance = -1;
	}

	public void LoadFriendLocations () {
		// Friend distances are requested only once per component; later runs reuse
		// storedFlagLocations through Init.
		if(friendsLoaded) {
			return;
		}
		Debug.Log ("************ Start loading of friend distance leaderboard");
		friendsLoaded = true;
		GameObject socialObject = GameObject.FindGameObjectWithTag("SocialInterface");
		if(socialObject != null) {
			SocialInterface socialInterface = socialObject.GetComponent<SocialInterface>();
			if(socialInterface != null) {
				socialInterface.GetFriendDistances(this);
			}
		}
	}

	public void ClearFriendLocations() {
		if(storedFlagLocations == null) {
			storedFlagLocations = new List<MarkerLocation>();
		}
		else {
			storedFlagLocations.Clear();
		}
	}

	public void DistanceLoaded(MarkerLocation marker) {
		// ClearFriendLocations must run first, since the list is only created there.
		storedFlagLocations.Add(marker);
	}

	public void DistanceLoadingFinished() {
		//We don't load friend distances during games, we do it before so this shouldn't be a problem.
		if(currentDistance < 0) {
			//Not playing or loading late
			return;
		}

		if(storedFlagLocations == null || storedFlagLocations.Count <= 0) {
			//No friend locations or it wasn't set up
			return;
		}

		foreach(MarkerLocation loc in storedFlagLocations) {
			if(loc.Distance > currentDistance) {
				flagLocations.Add(loc);
			}
		}
		flagLocations.Sort();
		currentIndex = 0;
		// Friend entries added above all lie beyond currentDistance, but earlier entries such as
		// the player's best may already be passed; skip those so they are not reported now.
		while(currentIndex < flagLocations.Count && flagLocations[currentIndex].Distance < currentDistance) {
			currentIndex++;
		}
	}

	public void Init () {
		currentIndex = 0;
		currentDistance = 0;
		if(flagLocations == null) {
			flagLocations = new List<MarkerLocation>();
		}
		else {
			flagLocations.Clear();
		}

		MarkerLocation playerLocation = new MarkerLocation();
		playerLocation.Distance = PlayerInfo.Instance.BestDistance;
		playerLocation.Name = "You";
		playerLocation.IsPlayer = true;
		flagLocations.Add (playerLocation);
		if(storedFlagLocations != null && storedFlagLocations.Count > 0) {
			flagLocations.AddRange(storedFlagLocations);
			flagLocations.Sort();
		}
	}

	/// <summary>
	/// At most one marker is returned per call, so markers passed in the same frame come out on
	/// following calls. Storing the distance here also makes currentDistance non-negative again
	/// after SetNotPlaying.
	/// </summary>
	public MarkerLocation GetNextValidMarker(float distance) {
		currentDistance = distance;
		if(currentIndex >= flagLocations.Count || flagLocations[currentIndex].Distance > distance) {
			//Hasn't reached a new point yet or end of markers.
			return null;
		}

		int myIndex = currentIndex;
		currentIndex++;
		//Passed a marker, so return it.
		return flagLocations[myIndex];
	}
}
