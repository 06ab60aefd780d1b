/*
 * Base MonoBehaviour for immediate-mode GUI widgets: it holds position, size, scale, rotation and
 * colour, tweens them frame by frame, and applies them to Unity's GUI state before a subclass
 * draws. Start clears every animation flag, derives the pivot point and then calls ChildStart.
 * Update recomputes the pivot from the current position and size, advances each running tween and
 * calls ChildUpdate. OnGUI sets skin, colours, depth, enabled state and the scale and rotation
 * about the pivot, then calls ChildOnGUI. Each animate method takes a target and a duration and
 * starts one tween, which Update then steps.
 */
using UnityEngine;

public class guiWidget : MonoBehaviour {
	/// <summary>
	/// Nine anchors: the first word is the vertical band (upper, middle, lower) and the second the
	/// horizontal one. The pivot switch maps each to a corner, an edge midpoint or the centre of
	/// the widget rectangle.
	/// </summary>
	public enum guiPivot {PIV_UPP_LEFT=0,PIV_MID_LEFT=1,PIV_LOW_LEFT=2,PIV_UPP_MIDD=3,PIV_MID_MIDD=4,PIV_LOW_MIDD=5,PIV_UPP_RIGH=6,PIV_MID_RIGH=7,PIV_LOW_RIGH=8};
	//Transform& & Transforms
	public string Text;
	public float posX,posY,sizeX,sizeY;//sizeX ,sizeY
	/// <summary>
	/// Start and target values captured when a position tween begins; Update interpolates between
	/// them.
	/// </summary>
	private float posXStart,posXFinish,posYStart,posYFinish;//AnimPos
	public float scaleX=1.0f,scaleY=1.0f;
	private float scaleXStart,scaleXFinish,scaleYStart,scaleYFinish;
	private float sizeXStart,sizeXFinish,sizeYStart,sizeYFinish;
	public guiPivot pivot;
	public float rotAngle=0.0f;
	private float rotAngleStart,rotAngleFinish;
	public int Depth;
	//Appearance
	public GUISkin Skin;
	public GUIStyle Style;
	public Texture Sprite;
	public Color MainColor;//RGBA
	public Color ContentColor;//RGBA
	public Color BackgroundColor;//RGBA
	private Color colorStart;
	private Color colorFinish;
	//Anim Info
	private float lerpPercPosX,lerpPercPosXTotal;//For Animation managment 
	private float lerpPercPosY,lerpPercPosYTotal;//For Animation managment 
	private float lerpPercScaleX,lerpPercScaleXTotal;//For Animation managment 
	private float lerpPercScaleY,lerpPercScaleYTotal;//For Animation managment 
	private float lerpPercSizeX,lerpPercSizeXTotal;//For Animation managment 
	private float lerpPercSizeY,lerpPercSizeYTotal;//For Animation managment 
	private float lerpPercRot,lerpPercRotTotal;//For Animation managment 
	private float lerpPercColor,lerpPercColorTotal;//For Animation managment 
	/// <summary>
	/// Set by the animate methods and cleared by Update once that tween's progress reaches 1; Start
	/// clears all of them.
	/// </summary>
	private bool animPosX,animPosY,animScaleX,animScaleY,animSizeX,animSizeY,animRotAngle,animColor;//For Animation managment 
	public bool Enabled;
	public bool Visible;
	//Other
	protected Vector2 scale;
	/// <summary>
	/// Point that scaling and rotation happen around, in GUI coordinates. It is recomputed every
	/// Update so it follows animated position and size.
	/// </summary>
	protected Vector2 pivotPoint;
	//Scripts & Functions
	// Use this for initialization
	void Start () {
		//Reset Animations
		animPosX=false;
		animPosY=false;
		animScaleX=false;
		animScaleY=false;
		animSizeX=false;
		animSizeY=false;
		animRotAngle=false;
		animColor=false;
		//Set Pivot Points
		switch (pivot) {
		case guiPivot.PIV_LOW_LEFT :
			pivotPoint=new Vector2(posX,posY+sizeY);
			break;
		case guiPivot.PIV_LOW_MIDD : 
			pivotPoint=new Vector2(posX+sizeX/2,posY+sizeY);
			break;
		case guiPivot.PIV_LOW_RIGH : 
			pivotPoint=new Vector2(posX+sizeX,posY+sizeY);	
			break;
		case guiPivot.PIV_MID_LEFT :
			pivotPoint=new Vector2(posX,posY+sizeY/2);
			break;
		case guiPivot.PIV_MID_MIDD : 
			pivotPoint=new Vector2(posX+sizeX/2,posY+sizeY/2);
			break;
		case guiPivot.PIV_MID_RIGH : 
			pivotPoint=new Vector2(posX+sizeX,posY+sizeY/2);	
			break;
		case guiPivot.PIV_UPP_LEFT :
			pivotPoint=new Vector2(posX,posY);
			break;
		case guiPivot.PIV_UPP_MIDD : 
			pivotPoint=new Vector2(posX+sizeX/2,posY);
			break;
		case guiPivot.PIV_UPP_RIGH : 
			pivotPoint=new Vector2(posX+sizeX,posY);	
			break;
		}
		//Package-Children Start.
		ChildStart();

	}
	
	public virtual void ChildStart()
	{
		//this empty function can be declared in extensions
	}
	
	// Update is called once per frame

	void Update () {
		//switch
		switch (pivot) {
		case guiPivot.PIV_LOW_LEFT :
			pivotPoint=new Vector2(posX,posY+sizeY);
			break;
		case guiPivot.PIV_LOW_MIDD : 
			pivotPoint=new Vector2(posX+sizeX/2,posY+sizeY);
			break;
		case guiPivot.PIV_LOW_RIGH : 
			pivotPoint=new Vector2(posX+sizeX,posY+sizeY);	
			break;
		case guiPivot.PIV_MID_LEFT :
			pivotPoint=new Vector2(posX,posY+sizeY/2);
			break;
		case guiPivot.PIV_MID_MIDD : 
			pivotPoint=new Vector2(posX+sizeX/2,posY+sizeY/2);
			break;
		case guiPivot.PIV_MID_RIGH : 
			pivotPoint=new Vector2(posX+sizeX,posY+sizeY/2);	
			break;
		case guiPivot.PIV_UPP_LEFT :
			pivotPoint=new Vector2(posX,posY);
			break;
		case guiPivot.PIV_UPP_MIDD : 
			pivotPoint=new Vector2(posX+sizeX/2,posY);
			break;
		case guiPivot.PIV_UPP_RIGH : 
			pivotPoint=new Vector2(posX+sizeX,posY);	
			break;
		}
		// Each tween samples Lerp at the current progress and only then advances it, so the first
		// frame shows the start value. Once progress is at least 1, the flag is cleared and the
		// field ends on the finish value, since Mathf.Lerp clamps t to 1.
		if (animPosX) {
			if (lerpPercPosXTotal>=1.0f){
				posX=posXFinish;
				animPosX=false;
			}
			posX = Mathf.Lerp(posXStart,posXFinish ,lerpPercPosXTotal);
			lerpPercPosXTotal +=lerpPercPosX;
		}
		if (animPosY) {
			if (lerpPercPosYTotal>=1.0f){
				posY=posYFinish;
				animPosY=false;
			}
			posY = Mathf.Lerp(posYStart,posYFinish ,lerpPercPosYTotal);
			lerpPercPosYTotal +=lerpPercPosY;
		}
		if (animScaleX) {
			if (lerpPercScaleXTotal>=1.0f){
				scaleX=scaleXFinish;
				animScaleX=false;
			}
			scaleX = Mathf.Lerp(scaleXStart,scaleXFinish ,lerpPercScaleXTotal);
			lerpPercScaleXTotal +=lerpPercScaleX;
		}
		if (animScaleY) {
			if (lerpPercScaleYTotal>=1.0f){
				scaleY=scaleYFinish;
				animScaleY=false;
			}
			scaleY = Mathf.Lerp(scaleYStart,scaleYFinish ,lerpPercScaleYTotal);
			lerpPercScaleYTotal +=lerpPercScaleY;
		}
		if (animSizeX) {
			if (lerpPercSizeXTotal>=1.0f){
				sizeX=sizeXFinish;
				animSizeX=false;
			}
			sizeX = Mathf.Lerp(sizeXStart,sizeXFinish ,lerpPercSizeXTotal);
			lerpPercSizeXTotal +=lerpPercSizeX;
		}
		if (animSizeY) {
			if (lerpPercSizeYTotal>=1.0f){
				sizeY=sizeYFinish;
				animSizeY=false;
			}
			sizeY = Mathf.Lerp(sizeYStart,sizeYFinish ,lerpPercSizeYTotal);
			lerpPercSizeYTotal +=lerpPercSizeY;
		}
		if (animRotAngle) {
			if (lerpPercRotTotal>=1.0f){
				rotAngle=rotAngleFinish;
				animRotAngle=false;
			}
			rotAngle= Mathf.Lerp(rotAngleStart,rotAngleFinish ,lerpPercRotTotal);
			lerpPercRotTotal +=lerpPercRot;
		}
		if (animColor) {
			if (lerpPercColorTotal>=1.0f){
				MainColor=colorFinish;
				animColor=false;
			}
			MainColor= Color.Lerp(colorStart,colorFinish ,lerpPercColorTotal);
			lerpPercColorTotal+=lerpPercColor;
		}
		ChildUpdate();//for extensions
		
	}
	
	public virtual void ChildUpdate()
	{
		//this empty function can be declared in extensions
	}
	
	void OnGUI () {
		// A hidden widget sets no GUI state and never reaches ChildOnGUI.
		if(!Visible){return ;}
		// These settings are global to the GUI pass, so they are set before ChildOnGUI draws. The
		// scale and rotation calls change GUI.matrix, so whatever a subclass draws is transformed
		// about pivotPoint.
		GUI.skin=Skin;
		GUI.backgroundColor=BackgroundColor;//Background
		GUI.color=MainColor;
		GUI.contentColor=ContentColor;
		GUI.depth=Depth;
		GUI.enabled=Enabled;
		scale=new Vector2(scaleX,scaleY);
		GUIUtility.ScaleAroundPivot(scale,pivotPoint);//we can do that here 		
		GUIUtility.RotateAroundPivot(rotAngle,pivotPoint);
		//Package-Children OnGUI.
		ChildOnGUI();
	}
	public virtual void ChildOnGUI()
	{
		//this empty function can be declared in extensions
	}
	/// <summary>
	/// Starts an X position tween: vect.x is the target and vect.y the duration, counted as 30
	/// Update calls per unit. For example, vect (200,2) from posX 0 steps 1/60 per Update, moving
	/// about 3.3 per call. Calling again mid-tween restarts from the current value.
	/// </summary>
	private void animatePosX(Vector2 vect){
		posXStart=posX;
		posXFinish=vect.x;
		lerpPercPosXTotal=0;
		lerpPercPosX=1/(vect.y*30);
		animPosX=true;
	}
	/// <summary>
	/// The remaining animate methods follow the same scheme, each for its own field.
	/// </summary>
	private void animatePosY(Vector2 vect){
		posYStart=posY;
		posYFinish=vect.x;
		lerpPercPosYTotal=0;
		lerpPercPosY=1/(vect.y*30);
		animPosY=true;
	}
	private void animateScaleX(Vector2 vect){
		scaleXStart=scaleX;
		scaleXFinish=vect.x;
		lerpPercScaleXTotal=0;
		lerpPercScaleX=1/(vect.y*30);
		animScaleX=true;
	}
	private void animateScaleY(Vector2 vect){
		scaleYStart=scaleY;
		scaleYFinish=vect.x;
		lerpPercScaleYTotal=0;
		lerpPercScaleY=1/(vect.y*30);
		animScaleY=true;
	}
	private void animateSizeX(Vector2 vect){
		sizeXStart=sizeX;
		sizeXFinish=vect.x;
		lerpPercSizeXTotal=0;
		lerpPercSizeX=1/(vect.y*30);
		animSizeX=true;
	}
	private void animateSizeY(Vector2 vect){
		sizeYStart=sizeY;
		sizeYFinish=vect.x;
		lerpPercSizeYTotal=0;
		lerpPercSizeY=1/(vect.y*30);
		animSizeY=true;
	}
	private void animateRotAngle(Vector2 vect){
		rotAngleStart=rotAngle;
		rotAngleFinish=vect.x;
		lerpPercRotTotal=0;
		lerpPercRot=(1/(vect.y*30));
		animRotAngle=true;
	}
	/// <summary>
	/// Tweens only MainColor; col.time is the duration on the same 30-calls-per-unit scale.
	/// </summary>
	private void animateColor(AnimColorParam col){
		colorStart=MainColor;
		colorFinish=col.newColor;
		lerpPercColorTotal=0;
		lerpPercColor=1/(col.time*30);
		animColor=true;
	}
}
