using UnityEngine;
using System.Collections.Generic;

// On a world block's prop set object: the decorations the block can be dressed with.
public class PropSet : MonoBehaviour
{
	public List<GameObject> props;
	
	public Object ChooseProp()
	{
		return props[Random.Range(0, props.Count)];
	}
}
