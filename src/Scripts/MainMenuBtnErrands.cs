/*
 * A guiWidget that takes its icon and circle sprites as children and copies its position and size
 * onto both every update. When the circle's angle is at 0 or -360, it sets the angle to 1 and
 * broadcasts animateRotAngle with x -360 and y 5. The angle of 1 keeps the next frame from sending
 * it again.
 */
using UnityEngine;

public class MainMenuBtnErrands : guiWidget
{
	public GameObject icon;
	public GameObject circle;
	
	public override void ChildStart()
	{
		icon.transform.parent = this.transform;
		circle.transform.parent = this.transform;
	}
	
	public override void ChildUpdate()
	{
		icon.GetComponent<guiSprite>().posX = this.posX;
		icon.GetComponent<guiSprite>().posY = this.posY;
		icon.GetComponent<guiSprite>().sizeX = this.sizeX;
		icon.GetComponent<guiSprite>().sizeY = this.sizeY;
		
		circle.GetComponent<guiSprite>().posX = this.posX;
		circle.GetComponent<guiSprite>().posY = this.posY;
		circle.GetComponent<guiSprite>().sizeX = this.sizeX;
		circle.GetComponent<guiSprite>().sizeY = this.sizeY;
		
		if ((circle.GetComponent<guiSprite>().rotAngle == 0) || (circle.GetComponent<guiSprite>().rotAngle == -360))
		{
			circle.GetComponent<guiSprite>().rotAngle = 1;
			Vector2 descriptor;
			descriptor.x = -360;
			descriptor.y = 5;
			circle.BroadcastMessage("animateRotAngle", descriptor);
		}
	}
	
	public override void ChildOnGUI()
	{
		if (GUI.Button(new Rect(this.posX, this.posY, this.sizeX, this.sizeY), this.Text))
			{}
	}
}
