using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On Start, this will destroy all objects in the list except one that is chosen at random.
/// </summary>
public class DestroyRandomChildObjects : MonoBehaviour
{
    public List<GameObject> objects;
    void Start()
    {
        int index = Random.Range(0, objects.Count);
        for(int i = 0; i < objects.Count; i++)
        {
            if (i != index)
            {
                Destroy(objects[i]);
            }
        }
    }
}
