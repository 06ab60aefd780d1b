using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One control point of the spline. localPosition is relative to the spline's transform;
/// startTangent and endTangent are handle offsets relative to the node itself.
/// </summary>
[System.Serializable]
public class CubicHermiteNode
{
    public Vector3 localPosition;
    public Vector3 startTangent;
    public Vector3 endTangent;

    public bool lockHandleAngles;
    public bool lockHandleDistance;

    public GameObject editorObject;
}

/// <summary>
/// Cubic hermite list, CG textbook, pg. 566 
/// <para />
///  - p1 position before current position p0
///  - p2 position after current position p0
///  - m0 the previous tangent.  It is the distance we traveled from p1 to p0.
///  - m1 the future tangent, the distance from p0 to p2
/// <para />
/// The tangents are used to offset the handles.  So for example the start tangent is relative to the position of the handle (take the handle's localPos).
/// </summary>
public class CHSpline : MonoBehaviour
{
    /// <summary>
    /// The order of this list is the order of the curve. While the spline is editable, CleanUp
    /// drops any node whose editorObject is gone.
    /// </summary>
    public List<CubicHermiteNode> hermiteNodes;
    /// <summary>
    /// This field is private and not serialized, so it is false again after a reload until
    /// MakeEditable is called.
    /// </summary>
    bool editable;


    public bool IsEditable()
    {
        return editable;
    }

    /// <summary>
    /// Rebuilds the editor object of every node. Calling it twice does not duplicate objects,
    /// because CreateNodeEditorObject destroys the old one first.
    /// </summary>
    public void MakeEditable()
    {
        editable = true;

        if (hermiteNodes == null)
        {
            hermiteNodes = new List<CubicHermiteNode>();
        }

        foreach(CubicHermiteNode node in hermiteNodes)
        {
            CreateNodeEditorObject(node);
        }
    }

    /// <summary>
    /// The nodes stay in the list with destroyed editorObjects. CleanUp returns early while not
    /// editable, so they are not pruned.
    /// </summary>
    public void MakeUnEditable()
    {
        editable = false;

        if (hermiteNodes != null)
        {
            foreach (CubicHermiteNode node in hermiteNodes)
            {
                DestroyImmediate(node.editorObject);
            }
        }
    }
    #region SplineOperations
    /// <summary>
    /// Generates the editor object(visual representation) of the hermite node.  This includes the 2 handles.
    /// </summary>
    /// <param name="node"></param>
    public void CreateNodeEditorObject(CubicHermiteNode node)
    {
        if (node.editorObject != null)
        {
            DestroyImmediate(node.editorObject);
        }


        GameObject editorObject = new GameObject("CubicHermiteSplineNode", typeof(CHSplineEditorNode));
        // The parent is set before localPosition, so the position is taken in spline space rather
        // than world space.
        editorObject.transform.parent = transform;
        editorObject.transform.localPosition = node.localPosition;
        CHSplineEditorNode scriptComponent = editorObject.GetComponent<CHSplineEditorNode>();
        scriptComponent.InitFromSplineData(node);
        node.editorObject = editorObject;
    }


    /// <summary>
    /// Adds a new node at the given list position.  This can be thought of as an insert into a list that pushes all contents downward.
    /// </summary>
    /// <param name="listPos">The place in the list of nodes to add the node</param>
    /// <returns></returns>
    public GameObject AddPointAt(int listPos)
    {
        Vector3 position;
        Vector3 defaultVector;

        // This is the offset of one unit along x, used when there are fewer than two nodes to
        // extrapolate from.
        defaultVector.x = 1;
        defaultVector.y = defaultVector.z = 0;
        CubicHermiteNode curNode = new CubicHermiteNode();

        // Pruning first keeps Count and the indices below in step with the nodes that are actually
        // shown. This needs hermiteNodes to be non-null.
        CleanUp();

        // There's no points, set us to the logitical origin of the world
        if (hermiteNodes.Count == 0)
        {
            position = Vector3.zero;
        }
        // They decided to click add point at an index past the end of the list, so update the list position 
        // to be the new end of the list.
        else if (listPos >= hermiteNodes.Count)
        {
            listPos = hermiteNodes.Count;

            if (hermiteNodes.Count >= 2)
            {
                // Repeats the last step past the end. Nodes at (0,0,0) and (2,0,0) give a new node
                // at (4,0,0).
                position = hermiteNodes[hermiteNodes.Count - 1].localPosition + (hermiteNodes[hermiteNodes.Count - 1].localPosition - (hermiteNodes[hermiteNodes.Count - 2].localPosition));
            }
            else
            {
                position = hermiteNodes[hermiteNodes.Count - 1].localPosition + defaultVector;
            }
        }
        else if (listPos <= 0)
        {
            listPos = 0;

            if (hermiteNodes.Count >= 2)
            {
                // Mirrors the first step before the start. Nodes at (0,0,0) and (2,0,0) give a new
                // node at (-2,0,0).
                position = hermiteNodes[0].localPosition + (hermiteNodes[0].localPosition - hermiteNodes[1].localPosition);
            }
            else
            {
                position = hermiteNodes[0].localPosition + defaultVector;
            }
        }
        else
        {
            // Midpoint of the two neighbours. With (0,0,0) and (2,0,0) at listPos 1, the new node
            // lands at (1,0,0) and sits between them after the Insert.
            position = (hermiteNodes[listPos - 1].localPosition + hermiteNodes[listPos].localPosition) / 2;
        }
        curNode.localPosition = position;
        // Zero tangents put both handles on the node.
        curNode.startTangent = Vector3.zero;
        curNode.endTangent = Vector3.zero;

        CreateNodeEditorObject(curNode);


        hermiteNodes.Insert(listPos, curNode);

        return curNode.editorObject;
    }


    /// <summary>
    /// With destroy false, the editor object stays in the scene but its node is no longer in the
    /// list; the caller owns it.
    /// </summary>
    public void RemovePoint(CubicHermiteNode node, bool destroy)
    {
        hermiteNodes.Remove(node);

        if (destroy)
        {
            DestroyImmediate(node.editorObject);
        }
    }
    /// <summary>
    /// An index out of range throws from the list indexer before anything is removed.
    /// </summary>
    public void RemovePointAt(int listPos)
    {
        CubicHermiteNode curNode = hermiteNodes[listPos];
        hermiteNodes.RemoveAt(listPos);
        DestroyImmediate(curNode.editorObject);
    }

    /// <summary>
    /// Cleans up null nodes
    /// </summary>
    public void CleanUp()
    {
        // While not editable, the editor objects are expected to be absent. Pruning here would
        // empty the list after MakeUnEditable.
        if (editable == false)
        {
            return;
        }

        for (int i = 0; i < hermiteNodes.Count; i++)
        {
            // Unity's == null is also true for destroyed objects, so nodes whose object was
            // deleted in the scene are dropped here.
            if(hermiteNodes[i].editorObject == null)
            {
                hermiteNodes.RemoveAt(i);
                // RemoveAt shifts the next node into slot i, so i steps back to check that slot
                // again.
                i--;
            }
        }

    }

    #endregion


    #region Math
    /// <summary>
    /// Given a local position in the range 0-1 moving from the first node position to the next node position.
    /// </summary>
    /// <returns></returns>
    private Vector3 SplineToLocalPosition(float splinePos)
    {
        // Each of the Count-1 segments gets an equal share of 0-1, whatever its length. With 5
        // nodes the share is 0.25. At least two nodes are needed, and splinePos is expected in
        // 0-1.
        float segmentSpan = 1.0f / (hermiteNodes.Count - 1);
        int firstNode = 0;
        int secondNode = 1;
        
        // The comparison is strict, so a value exactly on a boundary maps to t=1 of the earlier
        // segment rather than t=0 of the next.
        while( splinePos > segmentSpan)
        {
            firstNode++; secondNode++;
            splinePos -= segmentSpan;
        }

        // Local t within the segment. Negative input clamps to the first node.
        splinePos = Mathf.Clamp01(splinePos / segmentSpan);

        // Cubic hermite interpolation
        float splinePosSqr = splinePos * splinePos;
        float splinePosCub = splinePos * splinePos * splinePos;
        // Tangents are scaled by 4. The end tangent is stored pointing back toward the previous
        // node, hence the -4. DrawSegment and MakeStraightAndEven use the same convention.
        return (2 * splinePosCub - 3 * splinePosSqr + 1) * hermiteNodes[firstNode].localPosition +
                (splinePosCub - 2 * splinePosSqr + splinePos) * (hermiteNodes[firstNode].startTangent * 4) +
                (-2 * splinePosCub + 3 * splinePosSqr) * hermiteNodes[secondNode].localPosition +
                (splinePosCub - splinePosSqr) * (hermiteNodes[secondNode].endTangent * -4);

    }


    /// <summary>
    /// Given a spline position 0-1 we get the tangent at that point.
    /// </summary>
    /// <returns></returns>
    private Vector3 SplineToDerivedPosition(float splinePos)
    {
        // The result is the derivative with respect to the segment's local t, not the 0-1 spline
        // position; the two differ by a factor of 1/segmentSpan.
        float segmentSpan = 1.0f / (hermiteNodes.Count - 1);
        int firstNode = 0;
        int secondNode = 1;

        while (splinePos > segmentSpan)
        {
            firstNode++; secondNode++;
            splinePos -= segmentSpan;
        }

        splinePos = Mathf.Clamp01(splinePos / segmentSpan);
        float splinePosSqr = splinePos * splinePos;

        // derrivative of above
        return (6 * splinePosSqr - 6 * splinePos) * hermiteNodes[firstNode].localPosition +
                (3 * splinePosSqr - 4 * splinePos + 1) * hermiteNodes[firstNode].startTangent * 4 +
                (-6 * splinePosSqr + 6 * splinePos) * hermiteNodes[secondNode].localPosition +
                ( 3 * splinePosSqr - 2 * splinePos) * (hermiteNodes[secondNode].endTangent * -4);
    }

    /// <summary>
    /// For the given position ( 0-1 ) moving down the entire length of the spline get the local position
    /// </summary>
    /// <returns></returns>
    public Vector3 GetLocalPosition(float pos)
    {
        // First we'll get the linear distance ( disregarding the curve )
        // We'll using this linear distance to take a good guess towards the actual position along the hermite curve.
        Vector3 linearLocation = Vector3.Lerp(hermiteNodes[0].localPosition, hermiteNodes[hermiteNodes.Count - 1].localPosition, pos);


        // Our initial guess for position is just the linear position
        float spotEstimate = pos;
        Vector3 cubicLocalPos, cubicLocalTangent;

        float delta;
        int iter = 0;

        // x is our independent variable, we want to constrain that ( as opposed to y or z, which can be anything)
        cubicLocalPos = SplineToLocalPosition(spotEstimate);
        cubicLocalTangent = SplineToDerivedPosition(spotEstimate);

        // Only x is matched, so the result follows the linear guess only where x advances steadily
        // from the first node to the last. The loop runs at most 13 times (iter 0 to 12), and the
        // last estimate is returned whether or not it converged.
        while (Mathf.Abs(linearLocation.x - cubicLocalPos.x) >= 0.01f && iter <= 12)
        { 	
			float length = linearLocation.x - cubicLocalPos.x; 
    		// This reduces to -length / (2 * tangent.x), a damped Newton-style step. The length
    		// cannot be zero here, because the loop needs |length| >= 0.01. For example, length
    		// 0.2 with tangent.x 4 gives delta -0.025, which moves the estimate forward by 0.025.
    		delta = (length * length)/(-cubicLocalTangent.x * 2 * (length));

			// Estimate how close we are to our actual spot
            if ((spotEstimate - delta) < 0)
            {
                // Halves toward 0 instead of stepping past the start: 0.3 becomes 0.15.
                spotEstimate -= spotEstimate / 2;
            }
            else if ((spotEstimate - delta) > 1) // Moving forward overflows, so our estimate will be some portion between where we are and the end
            {
                // Moves halfway toward 1: 0.8 becomes 0.9.
                spotEstimate += (1 - spotEstimate)/2;
            }
            else
            {
                spotEstimate -= delta;
            }
			
            iter++;

            cubicLocalPos = SplineToLocalPosition(spotEstimate);
            cubicLocalTangent = SplineToDerivedPosition(spotEstimate);
        }

        return cubicLocalPos;
    }

    /// <summary>
    /// This takes an arbitrary post along the path ( as if the path was linear ) and returns its corresponding position on the
    /// turns. This is very useful for placing debris piles on turns without all turns spreading them out uniformly or randomly. 
    /// </summary>
    /// <returns></returns>
    public Vector3 GetLocalTurnPosition(float t)
    {
        // No x matching is done; t is split evenly per segment, so short and long segments get the
        // same share of t.
        return SplineToLocalPosition(t);
    }



    /// <summary>
    /// <para/> Some splines only care about nodes and not the curve between them. :)
    /// </summary>
    /// <param name="i"></param>
    /// <returns></returns>
    public Vector3 GetLocalNodePosition(int i)
    {
        // Only the upper bound is checked; a negative i still throws from the indexer.
        if (i >= hermiteNodes.Count)
        {
            Debug.LogError("Attempting to get a node past the end of the array.");
            return Vector3.zero;
        }

        return hermiteNodes[i].localPosition;
    }


    #endregion


    public void MakeStraightAndEven()
    {
        // Make all points in a staight line with even spacing between nodes
        for (int i = 1; i < hermiteNodes.Count; i++)
        {
            // A quarter of the chord, so the x4 in the curve makes both tangents equal to the
            // chord. Each segment then becomes a straight line traversed at constant speed. Node
            // positions are not moved.
            hermiteNodes[i-1].startTangent = (hermiteNodes[i].localPosition - hermiteNodes[i - 1].localPosition)*.25f;
            // The end tangent of node i points back toward node i-1, matching the -4 in the curve.
            hermiteNodes[i].endTangent = (hermiteNodes[i - 1].localPosition - hermiteNodes[i].localPosition)*.25f;
        }

    }

    /// <summary>
    /// Offsets by transform.position only, so the drawn curve follows the spline's position but not
    /// its rotation or scale.
    /// </summary>
    private void DrawSegment(CubicHermiteNode start, CubicHermiteNode end)
    {
        Vector3 a, b; // Current point and the computed point along the cubic hermite curve.


        Vector3 p0 = start.localPosition + transform.position;
        Vector3 p1 = end.localPosition + transform.position;
        Vector3 m0 = start.startTangent * 4;
        Vector3 m1 = -end.endTangent * 4;


        a = p0;
        float t, t2, t3;
        // Draws 20 lines: points at t = 0.05 to 0.95, then a closing line to p1.
        for (float i = 1; i < 20; i++)
        {
            t = i / 20;
            t2 = t * t;
            t3 = t * t * t;

            b = (2 * t3 - 3 * t2 + 1) * p0 + (t3 - 2 * t2 + t) * m0 + (-2 * t3 + 3 * t2) * p1 + (t3 - t2) * m1;

            Gizmos.DrawLine(a, b);

            a = b;
        }

        Gizmos.DrawLine(a, p1);
    }

    void OnDrawGizmos()
    {
        if (hermiteNodes == null)
        {
            return;
        }
        // Runs on every gizmo redraw, so nodes whose objects were deleted in the scene disappear
        // right away while editable.
        CleanUp();
        CubicHermiteNode prev = null;
        Color curveColor = Color.white;
        curveColor.a = .5f;
        Gizmos.color = curveColor;
        foreach (CubicHermiteNode node in hermiteNodes)
        {
            if (node == null)
            {
                continue;
            }
            if (prev != null)
            {
                DrawSegment(prev, node);
            }

            prev = node;
        }

        // No node was drawn (empty list or all nulls), so a small cube still marks the spline.
        if (prev == null)
        {
            Gizmos.DrawWireCube(transform.position, new Vector3(0.10f, 0.10f, 0.10f));
        }
    }

    /// <summary>
    /// Public so that a selected CHSplineEditorNode can draw the whole spline highlighted.
    /// </summary>
    public void OnDrawGizmosSelected()
    {
        if (hermiteNodes == null)
        {
            return;
        }
        CleanUp();
        CubicHermiteNode prev = null;
        Color curveColor = Color.green;
        Gizmos.color = curveColor;
        foreach (CubicHermiteNode node in hermiteNodes)
        {
            if( node == null)
            {
                continue;
            }
            if (prev != null)
            {
                DrawSegment(prev, node);
            }

            prev = node;
        }
        if (prev == null)
        {
            Gizmos.DrawCube(transform.position, new Vector3(0.10f, 0.10f, 0.10f));
        }
    }

    /// <summary>
    /// Creates test items (coins) throughout the spline.
    /// </summary>
    public void CreateTestCoins()
    {
        // Places coins at t = 0, 1/16, … 15/16, so the last node gets no coin. The markers are not
        // parented to the spline.
        int coinCount = 16;
        for (int i = 0; i < coinCount; i++)
        {
            float t = (float)i / (float)coinCount;
            Vector3 localPosition = GetLocalPosition(t);
            GameObject mark = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            DestroyImmediate(mark.GetComponent<Collider>());
            mark.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            mark.transform.position = transform.position + localPosition;
        }
    }
}
