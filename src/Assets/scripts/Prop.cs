using UnityEngine;

// Marks a decoration prop on a world block (WorldBlock.TestPropRespawn looks for it).
public class Prop : MonoBehaviour
{
}
