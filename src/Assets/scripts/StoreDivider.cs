using UnityEngine;

public class StoreDivider : MonoBehaviour
{
	public GameObject label;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
