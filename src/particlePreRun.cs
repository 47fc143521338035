/*
 * Start fast-forwards the legacy particle emitter by simulating one second warmupTime times, then
 * disables it if pauseOnDone is set.
 */
using UnityEngine;

[System.Serializable]
public class particlePreRun : MonoBehaviour {



	public float warmupTime=100000;
	public bool pauseOnDone=false;
	public virtual void Start () {
		var c = 0;
		while(c < warmupTime){
			particleEmitter.Simulate(1.0f);
			c++;
		}
		if(pauseOnDone){
			particleEmitter.enabled=false;
		}
	}

	public virtual void Update (){
		
	}
}
