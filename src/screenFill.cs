/*
 * A sprite sheet is animated by setting the main texture's offset and scale every frame. It shows
 * the first tile until delay passes, then one second of frames at framesPerSecond, then a fixed
 * offset.
 */
using System;
using UnityEngine;

[Serializable]
public class screenFill : MonoBehaviour
{
	public int uvAnimationTileX;
	public int uvAnimationTileY;
	public float framesPerSecond;
	public float delay;
	float timeSinceStart;

	public screenFill()
	{
		uvAnimationTileX = 24;
		uvAnimationTileY = 1;
		framesPerSecond = 10f;
		delay = 5f;
	}

	public void Update()
	{
		timeSinceStart += Time.deltaTime;
		Vector2 size = new Vector2((1f / uvAnimationTileX), (1f / uvAnimationTileY));
		Vector2 uv;
		if (!(timeSinceStart <= delay))
		{
			if (!(timeSinceStart <= delay + 1f))
			{
				uv = new Vector2((0.833333f), 0);
			}
			else
			{
				// For example, 0.45 s past delay at 10 fps gives frame 4, so with the defaults the
				// x offset is 4/24 and the y offset is 0.
				int index = ((int)((timeSinceStart - delay) * framesPerSecond));
				index = index % (uvAnimationTileX * uvAnimationTileY);
				int xIndex = index % uvAnimationTileX;
				int yIndex = index / uvAnimationTileX;
				uv = new Vector2((xIndex * size.x), (1f - size.y - yIndex * size.y));
			}
		}
		else
		{
			uv = new Vector2(0, 0);
		}
		renderer.material.SetTextureOffset("_MainTex", uv);
		renderer.material.SetTextureScale("_MainTex", size);
	}
}
