using UnityEngine;

public class CHSplineEditorHandle : MonoBehaviour
{
    /// <summary>
    /// Called by the Transform inspector, this allows in-editor vector modifications to affect the editor nodes as well.
    /// </summary>
    public void UpdateConstraints()
    {
        // The node is looked up on the direct parent; a handle whose parent has no
        // CHSplineEditorNode is left unconstrained.
        CHSplineEditorNode node = transform.parent.GetComponent<CHSplineEditorNode>();
        if (node != null)
        {
            node.EnforceHandleConstraints(gameObject);
        }
    }

    void OnDrawGizmos()
    {
        Color color = Color.gray;
        color.a = .5f;
        Gizmos.color = color;
        Gizmos.DrawWireSphere(transform.position, 0.025f);
    }

    void OnDrawGizmosSelected()
    {
        Color color = Color.red;
        Gizmos.color = color;
        Gizmos.DrawSphere(transform.position, 0.05f);

        CHSplineEditorNode node = transform.parent.GetComponent<CHSplineEditorNode>();
        if ( node != null)
        {
            // Selecting a handle also draws its node's selection gizmos.
            node.OnDrawGizmosSelected();
        }
    }
}
