/*
 * A water volume that pushes a Player-tagged collider while it is inside. Main sets the surface
 * height and lines the width with surface and mist particles; FixedUpdate either rereads that
 * height (moves true) or bobs the object. Entering plays a sound and spawns a splash, staying sets
 * the player's water force, and exiting clears it.
 */
using System;
using UnityEngine;

[Serializable]
public class waterTrigger : MonoBehaviour
{
  public int current;
  
  public GameObject particleSurface;
  
  public GameObject particleMist;
  
  public GameObject smallSplash;
  
  public GameObject largeSplash;
  
  public bool moves;
  
  public float previousTop;
  
  public GameObject splashSound;
  
  private float tide;
  
  private float topLine = 1f;
  
  public virtual void FixedUpdate()
  {
    float offset;
    // When moves is false, topLine is never recomputed, so the bob shifts the object but not the
    // surface height used for forces; each step shifts y by at most 1/150.
    if (moves) {
      topLine = transform.position[1]+transform.localScale[1]/2;
    } else {
      tide = tide+0.05f;
      offset = Mathf.Sin(tide)/150;
      transform.position = new Vector3(transform.position[0],transform.position[1]+offset,transform.position[2]);
    }
    Debug.DrawLine(new Vector3(transform.position[0]-transform.localScale[0]/2,topLine,0),new Vector3(transform.position[0]+transform.localScale[0]/2,topLine,0),Color.blue);
  }
  
  public virtual void OnTriggerEnter(Collider other)
  {
    GameObject splash;
    if (!other.CompareTag("Player")) {
      return;
    }
    splashSound.audio.Play();
    // Players wider than 2 get the large splash, placed at their bottom edge and 10 units nearer
    // on z.
    if (other.transform.localScale[0]>2) {
      splash = (GameObject)Instantiate(largeSplash,new Vector3(other.transform.position[0],other.transform.position[1]-other.transform.localScale[1]/2,other.transform.position[2]-10),Quaternion.identity);
    } else {
      splash = (GameObject)Instantiate(smallSplash,new Vector3(other.transform.position[0],other.transform.position[1]-other.transform.localScale[1]/2,other.transform.position[2]-10),Quaternion.identity);
    }
  }
  
  public virtual void OnTriggerStay(Collider other)
  {
    if (!other.CompareTag("Player")) {
      return;
    }
    GameObject controller;
    controller = GameObject.Find("Controller");
    float gravity = (controller.GetComponent(typeof(gameController)) as gameController).gravityStrength;
    float push = current;
    Vector3 position = other.transform.position;
    // The vertical part grows with depth below topLine: gravity 10 and the player 3 below gives
    // -(10*2*-3) = 60 upward, and above the line it turns downward.
    Vector3 force = new Vector3(push,-(gravity*2*(position[1]-topLine)),0);
    (other.GetComponent(typeof(playerScript)) as playerScript).waterForce = force;
    (other.GetComponent(typeof(playerScript)) as playerScript).inWater = true;
  }
  
  public virtual void OnTriggerExit(Collider other)
  {
    if (!other.CompareTag("Player")) {
      return;
    }
    (other.GetComponent(typeof(playerScript)) as playerScript).waterForce = new Vector3(0,0,0);
    (other.GetComponent(typeof(playerScript)) as playerScript).inWater = false;
  }
  
  public virtual void Main()
  {
    int i;
    GameObject surface;
    GameObject mist;
    topLine = transform.position[1]+transform.localScale[1]/2;
    previousTop = topLine;
    // One pair per 10 units of width, centred in each slot: width 30 at x gives pairs at x-10, x
    // and x+10.
    for (i = 0; i < transform.localScale[0]/10; i++) {
      surface = (GameObject)Instantiate(particleSurface,new Vector3(transform.position[0]-transform.localScale[0]/2+5+i*10,transform.position[1]+transform.localScale[1]/2,-9),Quaternion.identity);
      mist = (GameObject)Instantiate(particleMist,new Vector3(transform.position[0]-transform.localScale[0]/2+5+i*10,transform.position[1]+transform.localScale[1]/2-2,-9),Quaternion.identity);
      // Parenting makes the particles follow the bobbing.
      surface.transform.parent = transform;
      mist.transform.parent = transform;
    }
  }
}
