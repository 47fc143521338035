/*
 * Time is counted each frame: after AliveFor seconds the particle emitter stops emitting, and
 * seven seconds after that the whole object is destroyed.
 */
using System;
using UnityEngine;

[Serializable]
public class destroyAfterTimer : MonoBehaviour
{
	public float AliveFor;
	float timer;

	public destroyAfterTimer()
	{
		AliveFor = 5f;
	}

	public void Update()
	{
		timer += Time.deltaTime;
		if (!(timer <= AliveFor))
		{
			particleEmitter.emit = false;
		}
		if (!(timer <= AliveFor + 7f))
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
