using UnityEngine;

/// <summary>
/// Holds a rigidbody near the place where it started, within moveLimits on each axis, and pulls it
/// back with a damped spring.
/// </summary>
public class springBlock : MonoBehaviour {
	// The intention at least for this version is to use this script for the movement of blocks in a fashion where not all channels of movement are
	// allowed, so this would be set to move by z and y and not x for instance.
	
	public Vector2 moveLimits = new Vector2( 1, 1 );
	public float elasticity = 1;
	public float falloff = 0.7f;
	
	/// <summary>
	/// This is captured once in Awake, so if the block is moved later the spring still pulls it
	/// toward its first position.
	/// </summary>
	private Vector2 restingPosition = new Vector2( 0, 0 );
	
	void Awake() {
		// Sets the resting position to the current position of the object.
		restingPosition = new Vector2( rigidbody.position.x, rigidbody.position.y );
	}
	
	void FixedUpdate() {	
		// Stops the movement at 1 unit.
		if( rigidbody.position.x - restingPosition.x > moveLimits.x ) {
			// Movement has reached a relative maximum unit.
			rigidbody.velocity = new Vector3( 0, rigidbody.velocity.y, rigidbody.velocity.z );
			// Clamping resets z to 0, so the block is kept in the z = 0 plane.
			rigidbody.position = new Vector3( restingPosition.x + moveLimits.x, rigidbody.position.y, 0 );
		}
		if( rigidbody.position.x - restingPosition.x < -moveLimits.x ) {
			// Movement has reached a negative relative maximum unit.
			rigidbody.velocity = new Vector3( 0, rigidbody.velocity.y, rigidbody.velocity.z );
			rigidbody.position = new Vector3( restingPosition.x - moveLimits.x, rigidbody.position.y, 0 );
		}
		
		if( rigidbody.position.y - restingPosition.y > moveLimits.y ) {
			// Movement has reached a relative maximum unit.
			rigidbody.velocity = new Vector3( rigidbody.velocity.x, 0, rigidbody.velocity.z );
			rigidbody.position = new Vector3( rigidbody.position.x, restingPosition.y + moveLimits.y, 0 );
		}
		if( rigidbody.position.y - restingPosition.y < -moveLimits.y ) {
			// Movement has reached a negative relative maximum unit.
			rigidbody.velocity = new Vector3( rigidbody.velocity.x, 0, rigidbody.velocity.z );
			rigidbody.position = new Vector3( rigidbody.position.x, restingPosition.y - moveLimits.y, 0 );
		}
		
		// The clamps run before the spring step, so the spring force never exceeds elasticity *
		// moveLimits. With falloff 0.7, elasticity 1, velocity 2 and offset 0.5, the new velocity
		// is 2 * 0.7 - 0.5 = 0.9.
		rigidbody.velocity = new Vector3( rigidbody.velocity.x * falloff - elasticity * ( rigidbody.position.x - restingPosition.x ), rigidbody.velocity.y * falloff - elasticity * ( rigidbody.position.y - restingPosition.y ), 0 );
	}
}
