/*
 * Picks the app ID (androidIDChina), adds an AndroidFlurryAdapter and, if the ID is non-empty,
 * starts its session and publishes it as FlurryAdapter.adapter. It then removes itself.
 */
using UnityEngine;

public class FlurryInit : MonoBehaviour
{
    public string androidID;
    public string androidTestID;
    public string appleID;
    public string appleTestID;
    
    public string androidIDChina;
    public string androidTestIDChina;
    public string appleIDChina;
    public string appleTestIDChina;
    
    public GameObject sceneManager;
    
    private void Start()
    {
        string appID = string.Empty;
        FlurryAdapter flurryAdapter = null;
        
        appID = androidIDChina;
        
        flurryAdapter = this.gameObject.AddComponent<AndroidFlurryAdapter>();
        
        if (flurryAdapter != null && appID.Length > 0)
        {
            flurryAdapter.appID = appID;
            flurryAdapter.StartSession();
            FlurryAdapter.adapter = flurryAdapter;
        }
        
        // Removes only this component; the added adapter stays on the GameObject.
        Destroy(this);
    }
}
