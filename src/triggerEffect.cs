/*
 * Plays a one-shot particle effect when a Player- or LightBox-tagged collider enters this trigger.
 * OnTriggerEnter records a start time EffectDelay seconds ahead and sets dead; for a switch, it
 * first checks the switchTrigger's characterTarget and recolours the ParticleAnimator. Update then
 * turns emission on once the start time passes. After EffectDuration more seconds, it turns
 * emission off and destroys this game object.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class triggerEffect : MonoBehaviour
{
    public GameObject EffectObject;

    public float EffectDelay;

    public float EffectDuration = 0.2f;

    public float EffectSimulate = 1f;

    public bool isSwitch;

    /// <summary>
    /// Once-only latch: setting it stops further triggers and enables both timing checks in Update.
    /// </summary>
    private bool dead;

    private bool spawned;

    private float particleStartTime;

    public virtual void Update()
    {
        // Example: entered at time 10 with EffectDelay 0.5 and EffectDuration 0.2, emission turns
        // on just after 10.5 and the object is destroyed just after 10.7. While spawned is false,
        // emit is set again on every frame in that window.
        if (!(Time.time <= particleStartTime))
        {
            if (dead)
            {
                if (!spawned)
                {
                    EffectObject.particleEmitter.emit = true;
                }
            }
        }
        if (!(Time.time <= particleStartTime + EffectDuration))
        {
            if (dead)
            {
                EffectObject.particleEmitter.emit = false;
                UnityEngine.Object.Destroy(gameObject);
            }
        }
    }


    public virtual void OnTriggerEnter(Collider other)
    {
        if (!dead)
        {
            if (!other.CompareTag("Player"))
            {
                if (!other.CompareTag("LightBox"))
                {
                    return;
                }
            }
            if (isSwitch)
            {
                // A switch arms only when the entering collider's name matches its target, or for
                // any entry when the target is All or Light; otherwise nothing changes and a later
                // entry can still arm it.
                if (RuntimeServices.EqualityOperator(
                    UnityRuntimeServices.GetProperty(gameObject.GetComponent(typeof (switchTrigger)), "characterTarget"),
                    other.name) ||
                    RuntimeServices.EqualityOperator(
                        UnityRuntimeServices.GetProperty(gameObject.GetComponent(typeof (switchTrigger)), "characterTarget"),
                        "All") ||
                    RuntimeServices.EqualityOperator(
                        UnityRuntimeServices.GetProperty(gameObject.GetComponent(typeof (switchTrigger)), "characterTarget"),
                        "Light"))
                {
                    particleStartTime = Time.time + EffectDelay;
                    Color effectColor = Color.white;
                    // All and Light keep white; a named target is looked up by that name, and its
                    // playerScript supplies the colour.
                    if (RuntimeServices.EqualityOperator(
                        UnityRuntimeServices.GetProperty(gameObject.GetComponent(typeof (switchTrigger)), "characterTarget"),
                        "All") ||
                        RuntimeServices.EqualityOperator(
                            UnityRuntimeServices.GetProperty(gameObject.GetComponent(typeof (switchTrigger)), "characterTarget"),
                            "Light"))
                    {
                    }
                    else
                    {
                        var character = GameObject.Find(
                            (string) RuntimeServices.Coerce(
                                UnityRuntimeServices.GetProperty(
                                    gameObject.GetComponent(typeof (switchTrigger)), "characterTarget"),
                                typeof (string)));
                        effectColor = (Color) UnityRuntimeServices.GetProperty(
                            character.GetComponent(typeof (playerScript)), "characterColor");
                    }
                    // The five colour keys share one hue and ramp alpha through 0, 0.5, 1, 0.2 and
                    // 0, so particles fade in, peak at the third key and fade out. The edited
                    // array is then written back through the colorAnimation property.
                    object colorAnimation = UnityRuntimeServices.GetProperty(
                        EffectObject.GetComponent(typeof (ParticleAnimator)), "colorAnimation");
                    effectColor.a = 0;
                    RuntimeServices.SetSlice(colorAnimation, string.Empty, new object[]
                    {
                        0,
                        effectColor
                    });
                    effectColor.a = 0.5f;
                    RuntimeServices.SetSlice(colorAnimation, string.Empty, new object[]
                    {
                        1,
                        effectColor
                    });
                    effectColor.a = 1;
                    RuntimeServices.SetSlice(colorAnimation, string.Empty, new object[]
                    {
                        2,
                        effectColor
                    });
                    effectColor.a = 0.2f;
                    RuntimeServices.SetSlice(colorAnimation, string.Empty, new object[]
                    {
                        3,
                        effectColor
                    });
                    effectColor.a = 0;
                    RuntimeServices.SetSlice(colorAnimation, string.Empty, new object[]
                    {
                        4,
                        effectColor
                    });
                    RuntimeServices.SetProperty(
                        EffectObject.GetComponent(typeof (ParticleAnimator)), "colorAnimation", colorAnimation);
                    dead = true;
                }
            }
            else
            {
                // Without the switch check, any Player or LightBox entry arms the effect with its
                // existing colours.
                particleStartTime = Time.time + EffectDelay;
                dead = true;
            }
        }
    }
}
