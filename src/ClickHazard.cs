/*
 * Inspector-set data for one click hazard, linking to the next one in a chain.
 */
using UnityEngine;

public class ClickHazard : MonoBehaviour 
{
	public GameObject nextClickHazard = null;
	public GameObject attachNode;
	public GameObject clickNode;
	public GameObject startClickNode;
	public string animationName = null;
	public bool ignoreGravity = false;
}
