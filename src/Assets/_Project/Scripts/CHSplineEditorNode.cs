/*
 * Mirrors one CubicHermiteNode as a scene object with two child handle objects, whose local
 * positions are the node's start and end tangents. InitFromSplineData links the shared node,
 * copies its lock flags and builds the handles at the tangent offsets. UpdateSplineData and
 * EnforceHandleConstraints write the node's position and handle offsets back into that same node,
 * so edits in the scene reach the spline data. EnforceHandleConstraints is the path taken when a
 * handle moves: it may first reposition the opposite handle according to the lock flags.
 */
using UnityEngine;

public class CHSplineEditorNode : MonoBehaviour
{
    public GameObject handleStart;
    public GameObject handleEnd;
    public bool lockHandleAngles;
    public bool lockHandleDistance;


    Vector3 handleStartPos;
    Vector3 handleEndPos;


    public CubicHermiteNode baseNode;



    public void InitFromSplineData(CubicHermiteNode node)
    {
        baseNode = node;
        lockHandleAngles = node.lockHandleAngles;
        lockHandleDistance = node.lockHandleDistance;
        // Build handles and set them appropriately

        handleStart = CreateHandle();
        // CreateHandle leaves the handle at the node's origin as a child, so this local position
        // is exactly the tangent offset from the node.
        handleStart.transform.localPosition = node.startTangent;

        handleEnd = CreateHandle();
        handleEnd.transform.localPosition = node.endTangent;
    }

    public void UpdateSplineData()
    {
        baseNode.localPosition = transform.localPosition;
        baseNode.startTangent = handleStart.transform.localPosition;
        baseNode.endTangent = handleEnd.transform.localPosition;
    }

    public void SetHandles(bool start, bool end)
    {

    }

    GameObject CreateHandle()
    {
        GameObject handle = new GameObject("CubicHermiteSplineHandle", typeof(CHSplineEditorHandle));
        // Position and rotation are copied before parenting; assigning transform.parent keeps the
        // world pose, so the handle starts at local zero.
        handle.transform.position = transform.position;
        handle.transform.rotation = transform.rotation;
        handle.transform.parent = transform;
        return handle;
    }
    public Vector3 GetStartHandlePosition()
    {
        if (handleStart != null)
        {
            return handleStart.transform.position;
        }

        return Vector3.zero;
    }
    public Vector3 GetEndHandlePosition()
    {
        if (handleEnd != null)
        {
            return handleEnd.transform.position;
        }

        return Vector3.zero;
    }

    public GameObject GetStartHandle()
    {
        return handleStart;
    }
    public GameObject GetEndHandle()
    {
        return handleEnd;
    }


    /// <summary>
    /// This method constrains the relation between handles
    /// </summary>
    public void EnforceHandleConstraints(GameObject changedHandle)
    {
        GameObject modifyHandle = null;
        if (changedHandle == handleStart)
        {
            // The opposite handle is the one adjusted; a handle that is neither of the two leaves
            // modifyHandle null.
            modifyHandle = handleEnd;
        }
        else if (changedHandle == handleEnd)
        {
            modifyHandle = handleStart;
        }

        // With no opposite handle or no lock set, the handles are left where they are and only the
        // tangents are synced.
        if (modifyHandle == null || (lockHandleAngles == false && lockHandleDistance == false))
        {
            baseNode.startTangent = handleStart.transform.localPosition;
            baseNode.endTangent = handleEnd.transform.localPosition;
            return;
        }

        // This vector points from the moved handle toward the node, so an angle lock places the
        // other handle on the far side. Example: node at the origin and the moved handle at
        // (1,0,0) give (-1,0,0); with both locks the other handle goes to (-1,0,0).
        Vector3 changedVector = transform.position - changedHandle.transform.position;
        Vector3 modifyVector = modifyHandle.transform.position - transform.position;

        float length;
        if (lockHandleDistance)
        {
            length = changedVector.magnitude;
        }
        else
        {
            length = modifyVector.magnitude;
        }
        Vector3 building;
        if (lockHandleAngles)
        {
            building = changedVector;
        }
        else
        {
            building = modifyVector;
        }
        // If the chosen direction has zero length, Normalize yields zero and the handle lands on
        // the node.
        building.Normalize();
        modifyHandle.transform.position = transform.position + building * length;

        // Tangents are read back as local positions after the move, so they stay relative to the
        // node.
        baseNode.startTangent = handleStart.transform.localPosition;
        baseNode.endTangent = handleEnd.transform.localPosition;

    }

    void OnDrawGizmos()
    {
        Color color = Color.white;
        color.a = .5f;
        Gizmos.color = color;
        Gizmos.DrawWireSphere(transform.position, 0.05f);
        
        color = Color.gray;
        color.a = .5f;
        Gizmos.color = color;
        if (handleStart != null)
        {
            Gizmos.DrawLine(transform.position, handleStart.transform.position);
        }
        if (handleEnd != null)
        {
            Gizmos.DrawLine(transform.position, handleEnd.transform.position);
        }
    }
	
    /// <summary>
    /// Called by the CHSplineEditorHandle and used by the CHSplineEditorNode
    /// </summary>
    public void OnDrawGizmosSelected()
    {
        Color color = Color.green;
        Gizmos.color = color;
        Gizmos.DrawSphere(transform.position, 0.075f);

        Gizmos.color = Color.yellow;
        if (handleStart != null)
        {
            Gizmos.DrawLine(transform.position, handleStart.transform.position);
        }
        if (handleEnd != null)
        {
            Gizmos.DrawLine(transform.position, handleEnd.transform.position);
        }


        // Passes the selection highlight up to the parent spline, so selecting a handle or node
        // draws the whole curve in green.
        CHSpline hermite = transform.parent.GetComponent<CHSpline>();
        if (hermite != null)
        {
            hermite.OnDrawGizmosSelected();
        }
    }
}
