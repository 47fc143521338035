/*
 * Starts one iTween move along the named path once awake is true. dead records that the move
 * began, so Update never restarts it. WakeMeUp sets awake, and Main starts the same move at once
 * if awake.
 */
using UnityEngine;

[System.Serializable]
public class patroller : MonoBehaviour {
	public float delayTime;
	public float pathFollowTime=10.0f;
	public bool awake=true;
	public string pathName = "patrol";
	private bool dead = false;


public virtual void Update(){
	if(awake && dead==false){
		
		iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath (pathName),  "time", pathFollowTime, "delay", delayTime));
		dead=true;
	}

}
		
public virtual void WakeMeUp(){
	awake=true;
}
	
public virtual void Main () {
		
		if(awake){
			
			iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath (pathName),  "time", pathFollowTime, "delay", delayTime));
			dead=true;
		}


	}
}
