using UnityEngine;

public class deathBox : MonoBehaviour {
	// The deathBox.cs script stores variables necessary for death boxes.
	public bool isWaterDeathBox = true; // This variable is temporarily part of this script to determine whether
	// the object being checked for by OnTriggerEnter() should be ignored for the purpose of making the player
	// swimming playstate as effective as possible.
	
	public GameObject deathEffect; // Player death effect particle emitter (pre-death).
	public GameObject deathEffectBang; // Player death effect particle emitter (post-death).

	private Color deathColor = Color.black; // deathBox color.
	private Color playerColor = Color.black; // When the player is hit with a death box the particle emitters should change color.
	/// <summary>
	/// Nothing here ever sets this, so the guard never blocks a second kill.
	/// </summary>
	private bool hasKilled = false; // Internal kill function aggregator in case the player somehow hits two boxes at once.

	void Update () {

	}
	
	void OnTriggerEnter( Collider other ) {
		// This function determines the behavior of ll deathBox prefabs. Note: puffins and other deadly creatures of the North Sea
		// almost always refer to this rule.

		// Before all other considerations, if the collider triggering this function is not the player, cancel execution.
		if( !other.CompareTag( "Player" ) ) {
			// Anything that is not tagged Player passes through with no effect.
			return;
		}

		if( !hasKilled ) {
			// A player who can swim passes through water boxes unharmed. Non-water boxes always
			// kill.
			if( other.GetComponent<playerScript>().canSwim == true && isWaterDeathBox == true ) {
				// The player is swimming.
				return;
			}

			other.GetComponent<playerScript>().dieSound.audio.volume = 0.3f;
			other.GetComponent<playerScript>().dieSound.audio.Play();
			
			// Grab the damn player color! We need it for the particles!
			playerColor = other.GetComponent<playerScript>().characterColor;
			
			// Place death effect particles.
			GameObject deathEffectInstance = null;
			GameObject deathEffectBangInstance = null;
			// Both effects are placed 10 units further along z than the player.
			deathEffectInstance = (GameObject)Instantiate( deathEffect, new Vector3( other.transform.position.x, other.transform.position.y, other.transform.position.z + 10 ), Quaternion.identity );
			deathEffectBangInstance = (GameObject)Instantiate( deathEffectBang, new Vector3( other.transform.position.x, other.transform.position.y, other.transform.position.z + 10 ), Quaternion.identity );
			
			GameObject controller = GameObject.Find( "Controller" );
			// When restarts are allowed the player teleports to respawnLocation and keeps their z.
			// Otherwise the level ends.
			if( controller.GetComponent<gameController>().allowRestarts == true ) {
				// This level is restarted through script, not involving a camera movement to a new position.
				other.transform.rigidbody.position = new Vector3( other.GetComponent<playerScript>().respawnLocation[0], other.GetComponent<playerScript>().respawnLocation[1], other.transform.rigidbody.position.z );
				
				// Stops any tween still running on the mesh before starting the pop-in scale, so
				// the two tweens do not fight.
				iTween.Stop( other.GetComponent<playerScript>().visibleMesh );
				
				GameObject visibleMesh = other.GetComponent<playerScript>().visibleMesh;
				iTween.ScaleFrom( visibleMesh, iTween.Hash( "x", 0, "y", 0, "time", 0.5f, "delay", 0, "easeType", "easeInOutBounce" ) );
			}
			else {
				GameObject cameraObject = GameObject.Find( "standardGameCamera" );
				// The camera zooms in on the place where the player died and switches to its
				// "Dead" state.
				cameraObject.GetComponent<gameCamera>().targetCamSize = 7;
				cameraObject.GetComponent<gameCamera>().currentTarget = new Vector2( other.transform.position.x, other.transform.position.y );
				cameraObject.GetComponent<gameCamera>().camState = "Dead";
				iTween.MoveTo( cameraObject, iTween.Hash( "x", cameraObject.GetComponent<gameCamera>().currentTarget[0], "y", cameraObject.GetComponent<gameCamera>().currentTarget[1], "time", 0.3f, "delay", 0, "easeType", "easeInOutQuad" ) );
				controller.GetComponent<gameController>().playerControl = false; // Locks out player control.
				controller.GetComponent<gameController>().playState = "End"; // Forces the game out of player control.
				controller.GetComponent<gameController>().dying = true; // Provides game with a variable for dying in, so the player's falling off code does not ready the respawn for the case of the player drowning.
				
				// Moves the player based on what kind of death box they hit.
				if( isWaterDeathBox == true ) {
					// If the blocks triggering the collision were instead death water the player simply sinks downwards.
					iTween.MoveBy( other.gameObject, new Vector3( 0, -12, 0 ), 8f );
				}
				else {
					// A zero move leaves the player in place. Removing the collider and parenting
					// the player to this box makes the body follow the box and stops any further
					// triggers.
					iTween.MoveBy( other.gameObject, new Vector3( 0, 0, 0 ), 8f );
					Destroy( other.collider );
					other.transform.parent = transform;
				}
			}
			
			// Regardless of killtype, particle emitters are still adjusted.
			ParticleAnimator deathEffectAnimator = deathEffectInstance.GetComponent<ParticleAnimator>();
			ParticleAnimator deathEffectBangAnimator = deathEffectBangInstance.GetComponent<ParticleAnimator>();
			// Each particle fades in to full player color, then back out: alpha 0, 1, 0.6, 0.4, 0.
			// Both emitters get the same ramp.
			var colorAnim = deathEffectAnimator.colorAnimation;
			playerColor.a = 0;
			colorAnim[0] = playerColor;
			playerColor.a = 1;
			colorAnim[1] = playerColor;
			playerColor.a = 0.6f;
			colorAnim[2] = playerColor;
			playerColor.a = 0.4f;
			colorAnim[3] = playerColor;
			playerColor.a = 0;
			colorAnim[4] = playerColor;
			deathEffectAnimator.colorAnimation = colorAnim;
			deathEffectBangAnimator.colorAnimation = colorAnim;
		}
	}
	
	void Main () {
		// deathColor is set here but never read.
		deathColor.a = 0.5f;
	}
}
