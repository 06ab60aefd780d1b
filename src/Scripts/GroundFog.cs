using UnityEngine;

public class GroundFog : MonoBehaviour {
	private Material fogMat;
	private GameWorld world;

	private float mainOffset;
	private float secondOffset;
	private float mainTextureScale;
	private float secondTextureScale;
	private float objectScale;

	public float mainMoveScale = 1.0f;
	public float secondMoveScale = 1.0f;

	// Use this for initialization
	void Start () {
		fogMat = renderer.material;

		world = GameObject.FindGameObjectWithTag("World").GetComponent<GameWorld>();

		mainTextureScale = fogMat.GetTextureScale("_MainTex").x;
		secondTextureScale = fogMat.GetTextureScale("_SecondTex").x;
		mainOffset = 0;
		secondOffset = 0;
		objectScale = transform.localScale.x;
	}
	
	// Update is called once per frame
	void Update () {
		//Move offset
		Vector3 velocity = world.GetVelocity();
		float deltaMove = Time.deltaTime;

		mainOffset += velocity.x * (mainTextureScale / objectScale) * mainMoveScale * deltaMove;
		secondOffset += velocity.x * (secondTextureScale / objectScale) * secondMoveScale * deltaMove;

		while(mainOffset < 0) {
			//We're offset less than we should, so lets adjust
			mainOffset++;
		}
		while(mainOffset > 1) {
			//We're offset more than we should, so lets adjust
			mainOffset--;
		}
		while(secondOffset < 0) {
			//We're offset less than we should, so lets adjust
			secondOffset++;
		}
		while(secondOffset > 1) {
			//We're offset more than we should, so lets adjust
			secondOffset--;
		}

		fogMat.SetFloat("_BaseOffset", mainOffset);
		fogMat.SetFloat("_SecondOffset", secondOffset);
	}
}
