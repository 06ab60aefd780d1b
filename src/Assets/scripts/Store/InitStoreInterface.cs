using UnityEngine;

public class InitStoreInterface : MonoBehaviour
{
    void Start()
    {
        // Add the Google versions since this is what we are releasing with.
        gameObject.AddComponent<GoogleStoreInterface>();
        Destroy(this);
    }
}
