/*
 * Keeps this object's scale uniform, sized to the UI root relative to the resolution the layout
 * was made for. Each Update works out one factor per axis and applies the smaller one to x, y and
 * z.
 */
using UnityEngine;

public class UIScaling : MonoBehaviour
{
	private Transform mTrans;
	private UIRoot mRoot;

	/// <summary>
	/// The resolution the layout was made for; the defaults come from the screen size when the
	/// component is created.
	/// </summary>
	public float EditingResolutionWidth = Screen.width;
	public float EditingResolutionHeight = Screen.height;

	private float scaleX = 1.0f;
	private float scaleY = 1.0f;

	private void OnEnable ()
	{
		mRoot = NGUITools.FindInParents<UIRoot>(gameObject);

		Update ();
	}

	void Start ()
	{

		Update ();
	}

	// Update is called once per frame
	void Update ()
	{

		if ( mTrans == null )
		{
			mTrans = transform;
		}

		if ( mRoot != null && !mRoot.automatic )
		{
			// For a manual root, manualHeight 640 with a 960x640 layout gives scaleX = 640*1.5/960
			// = 1 and scaleY = 640/640 = 1.
			scaleX = (mRoot.manualHeight * ( EditingResolutionWidth / EditingResolutionHeight ) ) / EditingResolutionWidth; 
			scaleY = mRoot.manualHeight / EditingResolutionHeight; 
		} else if ( mRoot != null && mRoot.automatic )
		{
			// For an automatic root, each factor is the display resolution divided by the layout
			// resolution.
			scaleX = Screen.currentResolution.width / EditingResolutionWidth; 
			scaleY = Screen.currentResolution.height / EditingResolutionHeight; 
		} else if ( mRoot == null )
		{
			// The root is searched for again, and this frame uses the previous factors.
			mRoot = NGUITools.FindInParents<UIRoot>(gameObject);
		}


		Vector3 scale = mTrans.localScale;
		
		// The smaller factor wins so the content fits on both axes.
		if ( scaleY < scaleX )
		{
			scale.x = scaleY;
			scale.y = scaleY;
			scale.z = scaleY;
		} else
		{
			scale.x = scaleX;
			scale.y = scaleX;
			scale.z = scaleX;
		}
		
		if (mTrans.localScale != scale) 
			mTrans.localScale = scale;
	}
}
