using UnityEngine;

public class FPS : MonoBehaviour
{
	public float updateInterval = 0.5F;
    public GameObject TextObject;
    private UILabel Text;

	private int frames = 0;
	private float timeleft = 0;
    private float accum = 0;

	// Use this for initialization
	void Start()
	{
        if (TextObject == null)
        {
            Debug.Log("UtilityFramesPerSecond needs a GUIText component!");
            enabled = false;
            return;
        }
        Text = TextObject.GetComponent<UILabel>();
        timeleft = updateInterval;
	}

	// Update is called once per frame
	void Update()
	{
        // Update interval
        timeleft -= Time.deltaTime;
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0)
        {
            // display two fractional digits (f2 format)
            float fps = accum / frames;
            string format = System.String.Format("{0:F2} FPS", fps);
            Text.text = format;

            if (fps < 10)
                Text.color = Color.red;

            else if (fps < 30)
                Text.color = Color.yellow;

            else
                Text.color = Color.green;

            timeleft = updateInterval;
            accum = 0;
            frames = 0;
        }	
	}
}
