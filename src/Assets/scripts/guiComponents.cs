/*
 * Three immediate-mode widgets built on guiWidget, each drawing during ChildOnGUI into the rect
 * made from posX, posY, sizeX and sizeY: a button, a styled label and a texture. Their start and
 * update hooks are empty.
 */
using UnityEngine;

public class guiButton : guiWidget
{
	
	public override void ChildStart ()
	{

	}

	public override void ChildUpdate ()
	{

	}

	public override void ChildOnGUI ()
	{
		if ( GUI.Button ( new Rect ( posX, posY, sizeX, sizeY ), Text ) )
		{

		}
	}
}

public class guiLabel : guiWidget
{
	
	public override void ChildStart ()
	{
		
	}
	
	public override void ChildUpdate ()
	{
		
	}
	
	public override void ChildOnGUI ()
	{
		GUI.Label ( new Rect ( posX, posY, sizeX, sizeY ), Text, Style );

	}
}

public class guiSprite : guiWidget
{
	
	public override void ChildStart ()
	{
		
	}
	
	public override void ChildUpdate ()
	{
		
	}
	
	public override void ChildOnGUI ()
	{


		// The texture is scaled to fit with alpha blending, and the aspect argument is the rect's
		// own width divided by its height.
		GUI.DrawTexture ( new Rect ( posX, posY, sizeX, sizeY ), Sprite, ScaleMode.ScaleToFit, true, sizeX / sizeY );
	}
}
