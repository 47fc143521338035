/*
 * Watches trigger contacts for a collider whose parent carries a playerScript and writes the
 * results into that playerScript. Entering a platform, player or environment collider plays the
 * landing sound once per contact, and entering a sticky moving platform records it as
 * currentPlatform. Staying on another Player-tagged object either starts a bounce, when that
 * object is a bounce pad, or records it as currentParent. Leaving clears those references and
 * rearms the sound flags. Every handler reads transform.parent, so this object needs a parent.
 */
using UnityEngine;

[System.Serializable]
public class footprintCollider : MonoBehaviour
{
	/// <summary>
	/// Both flags keep a sound from replaying on every physics step: each is cleared when its sound
	/// is due and is set again only in OnTriggerExit.
	/// </summary>
	bool landSoundToggle = true;
	bool bounceSoundToggle = true;
	
	public virtual void Awake()
	{
	}
	
	public virtual void OnTriggerStay(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			GameObject otherParent = other.gameObject;
			// Nothing happens while the player already has a currentParent, so a second
			// Player-tagged object touched at the same time is ignored until OnTriggerExit clears
			// the first.
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(transform.parent.GetComponent(typeof(playerScript)), "currentParent"), null))
			{
				// Skips contact with this collider's own parent object.
				if (otherParent == transform.parent.gameObject)
				{
					return;
				}
				if (Boo.Lang.Runtime.RuntimeServices.ToBool(UnityScript.Lang.UnityRuntimeServices.GetProperty(otherParent.GetComponent(typeof(playerScript)), "isBouncePad")))
				{
					// A bounce pad blocks the normal jump and requests a bounce through
					// shouldBounce, and with doubleJump set it also grants canJumpAgain. The jump
					// sound plays at the player's soundPitch only on the first stay step, because
					// bounceSoundToggle stays false until the pad is left.
					Boo.Lang.Runtime.RuntimeServices.SetProperty(transform.parent.GetComponent(typeof(playerScript)), "canJump", false);
					if (bounceSoundToggle)
					{
						bounceSoundToggle = false;
						object pitch =	
							UnityScript.Lang.UnityRuntimeServices.GetProperty(transform.parent.GetComponent(typeof(playerScript)), "soundPitch");
						object component = transform.parent.GetComponent(typeof(playerScript));
						object obj = UnityScript.Lang.UnityRuntimeServices.GetProperty(component, "jumpSound");
						object obj1 = UnityScript.Lang.UnityRuntimeServices.GetProperty(obj, "audio");
						Boo.Lang.Runtime.RuntimeServices.SetProperty(obj1, "pitch", pitch);
						UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] { new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(obj, "audio", obj1), 
				new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(component, "jumpSound", obj) });
						UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(transform.parent.GetComponent(typeof(playerScript)), "jumpSound"), "audio"), "Play", new object[0], typeof(MonoBehaviour));
					}
					if (Boo.Lang.Runtime.RuntimeServices.ToBool(UnityScript.Lang.UnityRuntimeServices.GetProperty(transform.parent.GetComponent(typeof(playerScript)), "doubleJump")))
					{
						Boo.Lang.Runtime.RuntimeServices.SetProperty(transform.parent.GetComponent(typeof(playerScript)), "canJumpAgain", true);
					}
					Boo.Lang.Runtime.RuntimeServices.SetProperty(transform.parent.GetComponent(typeof(playerScript)), "shouldBounce", true);
				}
				else
				{
					Boo.Lang.Runtime.RuntimeServices.SetProperty(transform.parent.GetComponent(typeof(playerScript)), "currentParent", otherParent);
				}
			}
		}
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		// The flag is cleared before the tag test, so an entering collider without any of the
		// three tags also suppresses the landing sound until the next exit.
		if (landSoundToggle)
		{
			landSoundToggle = false;
			if (other.CompareTag("MovingPlatform") || other.CompareTag("Player") || other.CompareTag("Environment"))
			{
				object pitch = UnityScript.Lang.UnityRuntimeServices.GetProperty(transform.parent.GetComponent(typeof(playerScript)), "soundPitch");
				object component = transform.parent.GetComponent(typeof(playerScript));
				object obj = UnityScript.Lang.UnityRuntimeServices.GetProperty(component, "landSound");
				object obj1 = UnityScript.Lang.UnityRuntimeServices.GetProperty(obj, "audio");
				Boo.Lang.Runtime.RuntimeServices.SetProperty(obj1, "pitch", pitch);
				UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] { new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(obj, "audio", obj1), 
				new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(component, "landSound", obj) });
				UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(transform.parent.GetComponent(typeof(playerScript)), "landSound"), "Play", new object[0], typeof(MonoBehaviour));
			}
		}
		if (other.CompareTag("MovingPlatform"))
		{
			// Only sticky platforms are recorded; the movingObject lookup expects every
			// MovingPlatform-tagged collider to carry that component.
			if (Boo.Lang.Runtime.RuntimeServices.ToBool(UnityScript.Lang.UnityRuntimeServices.GetProperty(other.GetComponent(typeof(movingObject)), "isSticky")))
			{
				GameObject platform = other.gameObject;
				Boo.Lang.Runtime.RuntimeServices.SetProperty(transform.parent.GetComponent(typeof(playerScript)), "currentPlatform", platform);
			}
		}
	}
	
	public virtual void OnTriggerExit(Collider other)
	{
		// Any exit, whatever its tag, rearms the landing sound.
		landSoundToggle = true;
		GameObject otherParent = other.gameObject;
		if (other.CompareTag("Player"))
		{
			if (Boo.Lang.Runtime.RuntimeServices.ToBool(UnityScript.Lang.UnityRuntimeServices.GetProperty(otherParent.GetComponent(typeof(playerScript)), "isBouncePad")))
				bounceSoundToggle = true;
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(otherParent, UnityScript.Lang.UnityRuntimeServices.GetProperty(transform.parent.GetComponent(typeof(playerScript)), "currentParent")))
			{
				Boo.Lang.Runtime.RuntimeServices.SetProperty(transform.parent.GetComponent(typeof(playerScript)), "currentParent", null);
			}
		}
		if (other.CompareTag("MovingPlatform"))
		{
			// Leaving a moving platform keeps currentPlatform when that platform is the current
			// parent; otherwise the reference is cleared.
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(otherParent, UnityScript.Lang.UnityRuntimeServices.GetProperty(transform.parent.GetComponent(typeof(playerScript)), "currentParent")))
			{
				return;
			}
			Boo.Lang.Runtime.RuntimeServices.SetProperty(transform.parent.GetComponent(typeof(playerScript)), "currentPlatform", null);
		}
	}
}
