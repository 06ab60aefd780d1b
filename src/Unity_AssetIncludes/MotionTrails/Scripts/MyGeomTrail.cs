/*
 * Builds a ribbon mesh each frame that trails behind a followed object. Start lays the points out
 * in a line along negative x. Each Update moves the head point to the followed object's position
 * in this object's local space, places each other point one segmentLength behind its neighbour,
 * and rebuilds the vertices, colors, UVs and triangles. Stop freezes the head, fades the ribbon
 * and destroys the object after stopFrames frames.
 */
using UnityEngine;

public class MyGeomTrail : MonoBehaviour {
	public int numberSegments;
	Vector3[] segments;
	Vector3 previousPoint;
	public GameObject objectTrailing;
	public Color startColor = Color.white;
	public Color endColor = Color.clear;
	public float width;
	public float segmentLength;
	public int stopFrames = 30;
	Vector3 temp;
	public float heightOffset;
	public float strafeOffset;
	public float depthOffset;
	int frameStopped;
	bool stop;
	
	// Use this for initialization
	void Start () {
		// The array size is fixed here, so changing numberSegments later has no effect.
		segments = new Vector3[numberSegments];
		
		
		if(objectTrailing) {
			transform.position = objectTrailing.rigidbody.position;
			transform.rotation = objectTrailing.rigidbody.rotation;
		}
		
	
		// Example: segmentLength 0.5 puts the points at x offsets 0, -0.5, -1, and so on.
		for (int i=0; i<segments.Length;i++)
			segments[i]=transform.position + Vector3.left*segmentLength*i;
	}
	
	// Update is called once per frame
	void Update () {
		// A ribbon needs two points for one quad; with a single point, fraction below would divide
		// by zero.
		if (segments.Length<2)
			return;
		
		Mesh mesh = gameObject.GetComponent<MeshFilter>().mesh;
		mesh.Clear();
		
		Vector3[] vertices = new Vector3[segments.Length*2];
		Color[] colors = new Color[segments.Length*2];
		Vector2[] uv = new Vector2[segments.Length*2];
		int[] triangles = new int[(segments.Length-1)*2*3];
		
		
		
		// The loop runs from tail to head, so each point reads its neighbour's value from the
		// previous frame and the trail lags one frame per segment.
		for (int i=segments.Length-1 ; i>=0; i--) {
			float fraction = i/(float)(segments.Length-1);
			
			if(i == 0) {
				Matrix4x4 localMat = transform.worldToLocalMatrix;
				Matrix4x4 trailMat = objectTrailing.transform.localToWorldMatrix;
				// Column 3 of this product is the followed object's origin expressed in this
				// object's local space.
				Matrix4x4 prod = localMat * trailMat;
				
				Vector4 posVec = prod.GetColumn(3);
				posVec.y += heightOffset;
				posVec.x += strafeOffset;
				posVec.z += depthOffset;
				
				temp = new Vector3(posVec.x, posVec.y, posVec.z);
				if(!stop) {
					segments[i]=temp;
				}
				
				// Each point becomes two vertices, split across local z by width.
				vertices[i*2]=segments[i] + Vector3.forward * width/2;
				vertices[i*2+1]=segments[i] + Vector3.back * width/2;
			} else {
				temp = new Vector3(segments[i-1].x - segmentLength, 
									segments[i-1].y, 
									segments[i-1].z);
				
				segments[i]= temp; 
							
				vertices[i*2]=segments[i] + Vector3.forward * width/2;
				vertices[i*2+1]=segments[i] + Vector3.back * width/2;
			}
			//in the space of the trail gameobject
			
			uv[i*2] = new Vector2(fraction,0);
			
			uv[i*2+1] = new Vector2(fraction,1);
				
			Color c1;
			
			if(stop) {
				// Color.Lerp clamps t, so the head color reaches clear after stopFrames frames and
				// stays clear.
				c1 = Color.Lerp(startColor, Color.clear, (Time.frameCount-frameStopped)/(float)stopFrames);
			} else {
				c1 = startColor;
			}

			// The head (fraction 0) takes c1 and the tail (fraction 1) takes endColor.
			Color c = Color.Lerp(c1, endColor, fraction);
				
			colors[i*2] = c;
			colors[i*2+1] = c;

		}
		
		// Quad i joins vertices 2i, 2i+1, 2i+2 and 2i+3; with 3 points that gives 2 quads and 12
		// indices.
		for(int i = 0; i < triangles.Length/6; i++) {
			triangles[i*6] = i*2;
			triangles[i*6+1] = i*2+1;
			triangles[i*6+2] = i*2+2;
			
			triangles[i*6+3] = i*2+2;
			triangles[i*6+4] = i*2+1;
			triangles[i*6+5] = i*2+3;
		}
		
		mesh.vertices = vertices;
		mesh.colors = colors;
		mesh.uv = uv;
		mesh.triangles = triangles;
		
		if(stop) {
			// This is integer division: with stopFrames 30 the quotient stays 0 until 30 frames
			// have passed, then it reaches 1.
			if((Time.frameCount-frameStopped)/stopFrames >= 1f) {
				Destroy(gameObject);
			}
		}
	}
	
	public void Stop() {
		stop = true;
		frameStopped = Time.frameCount;
	}
	
	public void ResetPosition() {
		if(objectTrailing) {
			transform.position = objectTrailing.transform.position;
			transform.rotation = objectTrailing.transform.rotation;
		}
	}
}
