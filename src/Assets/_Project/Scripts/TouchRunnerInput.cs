/*
 * Turns touch swipes and device tilt into the RunnerInput queries. Update stores the frame deltas
 * of moving touches in a ten-slot buffer, and CheckSwipe sums them when the buffer fills, when a
 * touch ends or is cancelled, or when fingers lift with samples pending. CheckSwipe picks the
 * dominant axis, broadcasts the matching Player message and stores the gesture in swipeDirection.
 * The query methods report that stored gesture and clear it unless silentCheck is set. FixedUpdate
 * smooths the accelerometer, and GetStrafeValue scales the smoothed reading to -1..1.
 */
using UnityEngine;

// This class handles input on an iphone and ipad
public class TouchRunnerInput : RunnerInput
{
    enum SwipeInput {NONE, TAP, RIGHT, LEFT, UP, DOWN};

	SwipeInput swipeDirection; // The last swipe input sent
	
	float strafeRange; // The speed change in game units of tilting your device left or right 
	float strafeValue; // The current strafe speed

    bool zInvert;

    float currAccelerometerValue;

    Vector2[] touchInput;
    int currTouchIdx;
    int maxTouchIdx = 10;

	void Start()
	{
		swipeDirection = SwipeInput.NONE;

		strafeRange = 0.15f;
		strafeValue = 0.0f;

        currAccelerometerValue = 0;

        currTouchIdx = 0;

        touchInput = new Vector2[maxTouchIdx];

        if( Input.acceleration.z > 0)
        {
            zInvert = true;
        }
        else
        {
            zInvert = false;
        }
	}
	
	void Update()
	{
		if( Input.touchCount > 0) //if there is any touch
		{
            foreach (Touch t in Input.touches)
            {
                if (t.phase == TouchPhase.Stationary)
                {
                    continue;
                }

                // Every CheckSwipe path resets currTouchIdx to 0, and the flush below runs as soon
                // as it reaches 10, so this write stays in range.
                touchInput[currTouchIdx++] = t.deltaPosition;

                if (currTouchIdx >= maxTouchIdx)
                {
                    CheckSwipe();
                }

                // A new touch broadcasts PlayerTap at once, so a swipe sends a tap message before
                // its direction message.
                if (t.phase == TouchPhase.Began)
                {
                    gameObject.BroadcastMessage("PlayerTap");
                    swipeDirection = SwipeInput.TAP;
                }
                else if (t.phase == TouchPhase.Ended ||
                        t.phase == TouchPhase.Canceled)
                {
                    CheckSwipe();
                }
            }
		}
        else
        {
            if (currTouchIdx > 0)
            {
                CheckSwipe();
            }
        }
    }

    void FixedUpdate()
    {
        float accelerometerValue;

        if (Application.platform == RuntimePlatform.Android)
        {
            // Android reads negated y while other platforms read x.
            accelerometerValue = -Input.acceleration.y;
        }
        else
        {
            accelerometerValue = Input.acceleration.x;
        }

        // Mathf.Lerp clamps its factor to 0..1; with TiltSensitivity 1 the value moves 40% toward
        // the new reading each fixed step, and from 2.5 upward it takes the raw reading.
        float sensitivity = .4f * PlayerInfo.Instance.TiltSensitivity;
        currAccelerometerValue = Mathf.Lerp(currAccelerometerValue, accelerometerValue, sensitivity);
    }

    //----------RunnerInput-Methods----------
    public override void Reset()
    {
        // Pending samples are dropped without being classified; a stored gesture is kept.
        currTouchIdx = 0;
    }

    public override bool Jump( bool silentCheck)
	{
		// A non-silent check consumes the gesture, so each swipe answers true once.
		bool value = (swipeDirection == SwipeInput.UP);
		if( value && silentCheck == false)
		{
			swipeDirection = SwipeInput.NONE;
		}
		
		return value;
	}
	
	public override bool Roll( bool silentCheck)
	{
		bool value = (swipeDirection == SwipeInput.DOWN);
		if( value && silentCheck == false)
		{
			swipeDirection = SwipeInput.NONE;
		}
		
		return value;
	}
	
	public override bool TurnRight( bool silentCheck)
	{
		bool value = (swipeDirection == SwipeInput.RIGHT);
		if( value && silentCheck == false)
		{
			swipeDirection = SwipeInput.NONE;
		}		
		
		return value;
	}
	
	public override bool TurnLeft( bool silentCheck)
	{
		bool value = (swipeDirection == SwipeInput.LEFT);
		if( value && silentCheck == false)
		{
			swipeDirection = SwipeInput.NONE;
		}
		
		return value;
	}
	
	public override float GetStrafeValue()
	{
		// With a range of 0.15, a smoothed reading of 0.075 gives 0.5 and anything from 0.15
		// upward gives 1.
		strafeValue = Mathf.Clamp( currAccelerometerValue / strafeRange, -1, 1) ;
		
		return strafeValue;
	}
	
	public override  bool Tap( bool silentCheck)
	{
		bool value = (swipeDirection == SwipeInput.TAP);
		if( value && silentCheck == false)
		{
			swipeDirection = SwipeInput.NONE;
		}
		
		return value;
	}
	
	private void CheckSwipe()
	{
        // A lone sample carries no movement, so it counts as no gesture.
        if (currTouchIdx == 1)
        {
            currTouchIdx = 0;
            swipeDirection = SwipeInput.NONE;
            return;
        }

        // Swipe
        Vector2 sum = Vector2.zero;
        // The sum starts at index 1 and skips the first sample in the buffer.
        for (int i = 1; i < currTouchIdx; i++)
        {
            sum += touchInput[i];
        }

        // A total movement of 2 pixels or less is ignored; for example, a sum of (1,1) has square
        // length 2 and gives NONE.
        if (sum.sqrMagnitude <= 4)
        {
            currTouchIdx = 0;
            swipeDirection = SwipeInput.NONE;
            return;
        }

        // Ties go to the vertical branch. For example, a sum of (3,1) has square length 10 and a
        // larger x, so it gives RIGHT.
        if (Mathf.Abs(sum.x) > Mathf.Abs(sum.y)) // Left/Right
        {
            if (sum.x >= 0)
            {
                gameObject.BroadcastMessage("PlayerTurnRight");
                swipeDirection = SwipeInput.RIGHT;
            }
            else
            {
                gameObject.BroadcastMessage("PlayerTurnLeft");
                swipeDirection = SwipeInput.LEFT;
            }
        }
        else
        {
            if (sum.y >= 0)
            {
                gameObject.BroadcastMessage("PlayerJump");
                swipeDirection = SwipeInput.UP;
            }
            else
            {
                gameObject.BroadcastMessage("PlayerRoll");
                swipeDirection = SwipeInput.DOWN;
            }
        }

        currTouchIdx = 0;

    }
}
