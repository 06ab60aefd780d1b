/*
 * Freezes game time and counts down 3, 2, 1 in a label, then shows the Go label for a second.
 * After that it restores the scene manager's stored time scale, calls CountDownDone and destroys
 * itself.
 */
using UnityEngine;

public class Countdown : MonoBehaviour
{
    public GameObject SceneManager;
    private int count;
    private float time;
    public GameObject label;
    public GameObject Go;
    private UILabel labelComponent;
    private UILabel goComponent;
    
    private void Start()
    {
        count = 3;
        time = Time.realtimeSinceStartup;
        labelComponent = label.GetComponent<UILabel>();
        goComponent = Go.GetComponent<UILabel>();
        Go.active = false;
        Time.timeScale = 0;
    }
    
    private void Update()
    {
        // Real time is used because timeScale is zero. For example, after 1.5 s the count is 3 - 1
        // = 2, after 3.2 s it is 0 and Go shows, and after 4.0 s it is -1 and the countdown ends.
        int secondsLeft = count - (int)(Time.realtimeSinceStartup - time);
        
        if (secondsLeft < 0)
        {
            labelComponent.text = string.Empty;
            SceneManager manager = this.SceneManager.GetComponent<SceneManager>();
            Time.timeScale = manager.storedTimeScale;
            manager.CountDownDone();
            Destroy(gameObject);
        }
        else if (secondsLeft == 0)
        {
            Go.active = true;
            labelComponent.gameObject.active = false;
        }
        else
        {
            labelComponent.text = secondsLeft.ToString();
        }
    }
}
