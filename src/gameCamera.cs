/*
 * Drives the camera through a string state machine in FixedUpdate. "Start" clamps currentTarget
 * into the lock rectangle and starts an iTween glide to it, and "Starting" waits out the delay,
 * duration and wait. "Game" follows currentTarget with a dead zone while easing the orthographic
 * size toward targetCamSize, and "Dead" keeps only the zoom easing. Awake records the starting
 * size and can tile two parallax background layers across the lock rectangle.
 */
using UnityEngine;

[System.Serializable]
public class gameCamera : MonoBehaviour {


	/// <summary>
	/// Each fixed step closes 1/70 of the remaining offset, so motion slows as the camera nears the
	/// target; 10 units away gives a first step of about 0.143.
	/// </summary>
	private int updatesToTarget=70;
	public float distanceStop=2;
	public float topLock;
	public float rightLock;
	public float bottomLock;
	public float leftLock;	
	public float vertPanSpeedRelative = .5f;
	public float openingCamDelay = 1;
	public float openingCamDuration = 3;
	public float openingCamWait = 1.0f;
	public float camVertOffset;
	public float zoomAdjustSpeed = .2f;
	public bool usesBackground=false;
	public GameObject[] particleEffects=new GameObject[1];
	public float[] particleParallaxDistance=new float[1];
	public bool usesGeneric=true;
	public GameObject[] genericParticleEffects=new GameObject[1];
	
	internal string camState="Start";
	internal Vector2 currentTarget=new Vector2(0,0);
	internal GameObject currentTargetObject;
	private Vector2 distanceToTarget=new Vector2(0,0);
	private float openingCounter=0;
	internal float defaultCamSize;
	internal float targetCamSize;
	// Use this for initialization
	public virtual void Awake () {
		defaultCamSize = camera.orthographicSize;
		targetCamSize = camera.orthographicSize;
		if(usesBackground==true){
			for (var y=0; y<2; y ++){
				// Random.Range with int arguments excludes the maximum, so the array length lets
				// every entry be picked.
				var curParticleEffect=genericParticleEffects[Random.Range(0,genericParticleEffects.Length)];
				// distanceYScale sets both the layer's parallax factor and how far its origin is
				// pulled toward the camera's start position.
				var distanceYScale = Random.Range(.2f, .8f);
				// Tile count per axis shrinks with depth; a 20-unit span, 2-unit tiles and a depth
				// of 0.5 give 20/2*0.5+1 = 6 columns.
				for(var i =0; i<(rightLock-leftLock)/(curParticleEffect.transform.localScale.x)*(1-distanceYScale)+1; i++){
					for(var c=0; c<(topLock-bottomLock)/(curParticleEffect.transform.localScale.y)*(1-distanceYScale)+1; c++){
						var background = (GameObject)Instantiate(curParticleEffect, new Vector3(leftLock+(transform.position.x-leftLock)*distanceYScale+i*curParticleEffect.transform.localScale.x, bottomLock+(transform.position.y-bottomLock)*distanceYScale+c*curParticleEffect.transform.localScale.y,0), Quaternion.identity);
						// The component is found by name and its relativeMove field is set by
						// reflection, so the prefab needs a parallaxLayer with that public field.
						Component parallax = background.GetComponent("parallaxLayer");
						parallax.GetType().GetField("relativeMove").SetValue(parallax, distanceYScale);
					}
				}
			}
		}
	}

	public virtual void FixedUpdate () {



		if(camState=="Game"){
			// Steps by zoomAdjustSpeed and undoes any step that would cross targetCamSize, so the
			// size settles within one step of the target instead of oscillating; with size 4.8,
			// target 4.9 and speed 0.2, the step to 5.0 is undone.
			if(targetCamSize > camera.orthographicSize){
				camera.orthographicSize = camera.orthographicSize + zoomAdjustSpeed;
				if(targetCamSize < camera.orthographicSize){
					camera.orthographicSize = camera.orthographicSize - zoomAdjustSpeed;
				}
			}
			else {
				camera.orthographicSize = camera.orthographicSize - zoomAdjustSpeed;
				if(targetCamSize > camera.orthographicSize){
					camera.orthographicSize = camera.orthographicSize + zoomAdjustSpeed;
				}
			}
			
			
			if(currentTarget.x < leftLock){
				currentTarget.x = leftLock;
			}
			if(currentTarget.x > rightLock){
				currentTarget.x = rightLock;
			}
			if(currentTarget.y < bottomLock){
				currentTarget.y = bottomLock;
			}
			if(currentTarget.y > topLock){
				
				currentTarget.y = topLock;
			}		
		distanceToTarget = new Vector2(currentTarget.x - transform.position.x, currentTarget.y - transform.position.y);
		// Per-axis dead zone: an offset smaller than distanceStop in either direction counts as
		// zero, so the camera rests instead of creeping.
		if(distanceToTarget.x < distanceStop &&  distanceToTarget.x > -distanceStop){
			distanceToTarget.x =0;
		}
		if(distanceToTarget.y < distanceStop &&  distanceToTarget.y > -distanceStop){
			distanceToTarget.y =0;
		}
		transform.position = new Vector3(transform.position.x +distanceToTarget.x/updatesToTarget, transform.position.y + distanceToTarget.y/updatesToTarget, transform.position.z);
		}
		else if(camState=="Start"){
			if(currentTarget.x < leftLock){
				currentTarget.x = leftLock;
			}
			if(currentTarget.x > rightLock){
				currentTarget.x = rightLock;
			}
			if(currentTarget.y < bottomLock){
				currentTarget.y = bottomLock;
			}
			if(currentTarget.y > topLock){
				
				currentTarget.y = topLock;
			}
			iTween.MoveTo(gameObject, iTween.Hash("x", currentTarget.x, "y", currentTarget.y, "time", openingCamDuration, "delay", openingCamDelay, "easeType", "easeInOutQuad"));
			camState="Starting";
		}
		else if(camState=="Starting"){
			// Inside FixedUpdate, Time.deltaTime returns the fixed step; with the defaults the
			// switch to Game comes after 1 + 3 + 1 = 5 seconds.
			openingCounter = openingCounter +Time.deltaTime;
			if(openingCounter > (openingCamDuration+openingCamDelay +openingCamWait)){
				camState="Game";
			}
		}
		else if (camState=="Dead"){
			
			if(targetCamSize > camera.orthographicSize){
				camera.orthographicSize = camera.orthographicSize + zoomAdjustSpeed;
				if(targetCamSize < camera.orthographicSize){
					camera.orthographicSize = camera.orthographicSize - zoomAdjustSpeed;
				}
			}
			else {
				camera.orthographicSize = camera.orthographicSize - zoomAdjustSpeed;
				if(targetCamSize > camera.orthographicSize){
					camera.orthographicSize = camera.orthographicSize + zoomAdjustSpeed;
				}
			}
		}
	}
	
	
}
