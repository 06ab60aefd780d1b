/*
 * Each physics step turns the parent about the world vertical axis toward a stored yaw and eases
 * the local position toward a target that the layer methods, broadcast by CameraTrans, set.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour {

	// Use this for initialization
	void Start () {
		desiredAngle = gameObject.transform.parent.rotation.eulerAngles.y;
		desiredPosition = transform.localPosition;
		
		// A full timer makes FixedUpdate hold desiredPosition rather than lerp from an unset
		// start.
		positionLerpTime = positionLerpDuration;
	}
	
	void Turn(float angle) {
		gameObject.transform.parent.RotateAround(Vector3.zero, Vector3.up, angle);
	}
	
	void FixedUpdate() {
		float deltaAngle = Mathf.DeltaAngle(transform.parent.rotation.eulerAngles.y, desiredAngle);
		// With dampening 0.75, a 40 degree gap closes by 30 this step, leaving 10.
		deltaAngle *= angleDampening;
		transform.parent.RotateAround(Vector3.zero, Vector3.up, deltaAngle);
		
		positionLerpTime += Time.deltaTime;
		
		if (positionLerpTime >= positionLerpDuration)
			transform.localPosition = desiredPosition;
		else
			transform.localPosition = Vector3.Lerp(basePosition, desiredPosition, positionLerpTime / positionLerpDuration);
	}
	
	void TopLayer() {
		// The lerp restarts from the current position, so switching layers mid-transition causes
		// no jump.
		basePosition = transform.localPosition;
		desiredPosition.x = 0f;
		desiredPosition.y = 5.3f;
		desiredPosition.z = -5.3f;
		positionLerpTime = 0f;
	}
	
	void MidLayer() {
		basePosition = transform.localPosition;
		desiredPosition.x = 0f;
		desiredPosition.y = 3.4f;
		desiredPosition.z = -5.3f;
		positionLerpTime = 0f;
	}
	
	void LowLayer() {
		basePosition = transform.localPosition;
		desiredPosition.x = 0f;
		desiredPosition.y = 1.4f;
		desiredPosition.z = -5.3f;
		positionLerpTime = 0f;
	}
	
	float desiredAngle;
	float positionLerpTime;
	Vector3 desiredPosition;
	Vector3 basePosition;
	
	public float angleDampening = 0.75f;
	public float positionLerpDuration = 0.15f;
}
