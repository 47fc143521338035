/*
 * The first time a Player-tagged collider stays inside this trigger, passes each subtitle, paired
 * with the voice-over object at the same index, to the Controller's GuiController.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class subtitleTrigger : MonoBehaviour
{
    public string[] subtitlesToSpawn = new string[1];

    public GameObject[] VOToSpawn = new GameObject[1];

    private bool used;

    public virtual void OnTriggerStay(Collider other)
    {
        if (!other.CompareTag("Player"))
            return;
        if (!used)
        {
            var cont = GameObject.Find("Controller");
            // VOToSpawn is read at the same index, so it needs at least as many entries as
            // subtitlesToSpawn.
            for (var u = 0; u < subtitlesToSpawn.Length; u++)
                UnityRuntimeServices.Invoke(
                    cont.GetComponent(typeof (GuiController)), "addSubtitle", new object[]
                    {
                        subtitlesToSpawn[u],
                        VOToSpawn[u]
                    }, typeof (MonoBehaviour));
            used = true;
        }
    }
}
