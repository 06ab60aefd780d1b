/*
 * A world block with a turn in it, which can have a left exit, a right exit or both. It records
 * its turn and pivot marker transforms from their name prefixes. When the runner takes one exit,
 * it destroys the chain of blocks mounted on the other exit. It also places distance markers along
 * the approach and then along each exit.
 */
using UnityEngine;
using System.Collections.Generic;

public class TurnWorldBlock : WorldBlock
{
	public Transform turnPoint;
	public Transform pivotPoint;
	
	public bool leftTurn;
	public bool rightTurn;
	
	/// <summary>
	/// Cleared in PoolStart so a reused pooled block starts un-turned.
	/// </summary>
	public bool turned;
	
	public override void PoolStart()
	{
		base.PoolStart();
		turned = false;
	}
	
	public override void RegisterTransform(Transform t)
	{
		base.RegisterTransform (t);
		if (t.name.StartsWith("mh_turnPoint"))
		{
			turnPoint = t;
		}
		else if (t.name.StartsWith("mh_pivotPoint"))
		{
			pivotPoint = t;
		}
	}
	
	/// <summary>
	/// Collects the child entries whose mount point name contains mountPointName and that have a
	/// block. It then works through a stack, disabling each entry and destroying its block after
	/// pushing that block's own children. This removes the whole subtree grown from that exit.
	/// </summary>
	private void Turned(string mountPointName)
	{
		Stack<WorldBlockChild> blockStack = new Stack<WorldBlockChild>();
		turned = true;
		foreach (WorldBlockChild block in children)
		{
			if (block.mountPoint.name.Contains(mountPointName) && block.block != null)
			{
				blockStack.Push(block);
			}
		}
		while (blockStack.Count > 0)
		{
			WorldBlockChild block = blockStack.Pop();
			block.enabled = false;
			if (block.block != null)
			{
				block.block.PushChildrenOnStack(blockStack);
				GameObject.Destroy(block.block.gameObject);
			}
		}
	}
	
	/// <summary>
	/// Turning right drops the blocks on the left exit. A block with no left exit has nothing to
	/// remove.
	/// </summary>
	public void TurnedRight()
	{
		if (!leftTurn) return;
		
		Turned("_left");
	}
	
	public void TurnedLeft()
	{
		if (!rightTurn) return;
		
		Turned("_right");
	}
	
	public override void AttachDistanceMarker(string name, float percentAlong, GameObject markerPrefab)
	{
		GameObject marker;
		// The first half of percentAlong runs from x=-2 to the block origin in local space.
		if (percentAlong <= 0.5f)
		{
			marker = ObjectPoolManager.CreateObject(markerPrefab);
			marker.transform.parent = gameObject.transform;
			
			// -2 onto -1 yOffset to get it to be clearly above the path
			Vector3 src = new Vector3(-2f, coinSpawnerYOffset-1, 0f);
			Vector3 dst = Vector3.zero;
			dst.y = coinSpawnerYOffset-1;
			Vector3 pos = Vector3.Lerp(src, dst, percentAlong*2);
			marker.transform.localPosition = pos;
			marker.transform.localRotation = Quaternion.identity;
		}
		else
		{
			// Maps the second half to 0..1 along the exit. Example: 0.75 becomes 0.5, which puts
			// the marker 3 units from the pivot on z.
			percentAlong = (percentAlong - 0.5f) * 2f;
			// A block with both exits gets one marker on each.
			if (leftTurn)
			{
				marker = ObjectPoolManager.CreateObject(markerPrefab);
				marker.transform.parent = gameObject.transform;
				
				Vector3 src = pivotPoint.localPosition;
				src.z += 2f;
				// -2 onto -1 yOffset to get it to be clearly above the path
				src.y = coinSpawnerYOffset-1;
				
				Vector3 dst = pivotPoint.localPosition;
				dst.z += 4f;
				dst.y = coinSpawnerYOffset-1;
				Vector3 pos = Vector3.Lerp(src, dst, percentAlong);
				marker.transform.localPosition = pos;
				marker.transform.localRotation = Quaternion.LookRotation(Vector3.left, Vector3.up);
			}
			if (rightTurn)
			{
				marker = ObjectPoolManager.CreateObject(markerPrefab);
				marker.transform.parent = gameObject.transform;
				
				Vector3 src = pivotPoint.localPosition;
				src.z -= 2f;
				src.y = coinSpawnerYOffset-1;
				
				Vector3 dst = pivotPoint.localPosition;
				dst.z -= 4f;
				dst.y = coinSpawnerYOffset-1;
				
				Vector3 pos = Vector3.Lerp(src, dst, percentAlong);
				marker.transform.localPosition = pos;
				marker.transform.localRotation = Quaternion.LookRotation(Vector3.right, Vector3.up);
			}
		}
	}
}
