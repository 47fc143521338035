/*
 * The first time a Player-tagged collider stays inside this trigger, asks the Controller's
 * GuiController to spawn the configured text once.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class textTrigger : MonoBehaviour
{
    public string displayText = "blah";

    public int fontNo;

    public Vector2 spawnLocation = new Vector2(0, 0);

    public int delayTime;

    public int lifeSpan = 3;

    public bool infinite;

    public int moveX;

    public int moveY;

    public string align = "left";

    private bool used;

    public virtual void OnTriggerStay(Collider other)
    {
        if (!other.CompareTag("Player"))
            return;
        if (!used)
        {
            var cont = GameObject.Find("Controller");
            // The arguments are matched by position in a by-name call, so their order must follow
            // spawnText's parameters; the position is passed as separate x and y floats.
            UnityRuntimeServices.Invoke(cont.GetComponent(typeof (GuiController)), "spawnText",
                new object[]
                {
                    displayText,
                    fontNo,
                    spawnLocation.x,
                    spawnLocation.y,
                    delayTime,
                    lifeSpan,
                    infinite,
                    moveX,
                    moveY,
                    align
                }, typeof (MonoBehaviour));
            used = true;
        }
    }
}
