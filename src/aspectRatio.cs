/*
 * Keeps the attached camera's viewport at a 2:1 shape (20 by 10) by shrinking its normalized rect
 * and centering it, adding bars top and bottom or left and right. The constructor seeds the shared
 * ratio fields, Awake applies them once, and Update recomputes them from the current screen size
 * every frame before applying the same rule.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class aspectRatio : MonoBehaviour{
	private Vector2 aspectRatioVar = new Vector2(20, 10);
	float targetAspect;
	float windowAspect;
	float scaleheight;

public aspectRatio () {
		targetAspect = aspectRatioVar.x / aspectRatioVar.y;
		windowAspect = Screen.width / Screen.height;
		scaleheight = windowAspect / targetAspect;
}

public virtual void Awake () {
		// if scaled height is less than current height, add letterbox
		if (scaleheight < 1.0f)  
		{
           	// Example: a 16:9 window gives scaleheight 1.778 / 2 = 0.889, so the rect is full
           	// width, 0.889 high and starts at y = 0.056 to sit centered.
           	Rect rect = camera.rect;
 
           	rect.width = 1.0f;
           	rect.height = scaleheight;
           	rect.x = 0;
           	rect.y = (1.0f - scaleheight) / 2.0f;
 
           	camera.rect = rect;
       	}
       	else // add pillarbox
       	{
           	// A scaleheight of 1 or more means the window is at least as wide as the target; a 3:1
           	// window gives 1.5, so width 0.667 and x = 0.167.
           	float scalewidth = 1.0f / scaleheight;
 
           	Rect rect = camera.rect;
 
           	rect.width = scalewidth;
           	rect.height = 1.0f;
           	rect.x = (1.0f - scalewidth) / 2.0f;
           	rect.y = 0;
 
           	camera.rect = rect;
       	}
  
}

public virtual void Update (){
	        // determine the game window's current aspect ratio
         targetAspect = UnityBuiltins.parseFloat(aspectRatioVar.x) / UnityBuiltins.parseFloat(aspectRatioVar.y);
         windowAspect = UnityBuiltins.parseFloat(Screen.width) / UnityBuiltins.parseFloat(Screen.height);
 
        // current viewport height should be scaled by this amount
        scaleheight = UnityBuiltins.parseFloat(windowAspect) / UnityBuiltins.parseFloat(targetAspect);
 
        // if scaled height is less than current height, add letterbox
        if (scaleheight < 1.0f)  
        {
            Rect rect = camera.rect;
 
            rect.width = 1.0f;
            rect.height = scaleheight;
            rect.x = 0;
            rect.y = (1.0f - scaleheight) / 2.0f;
 
            camera.rect = rect;
        }
        else // add pillarbox
        {
            float scalewidth = 1.0f / scaleheight;
 
            Rect rect = camera.rect;
 
            rect.width = scalewidth;
            rect.height = 1.0f;
            rect.x = (1.0f - scalewidth) / 2.0f;
            rect.y = 0;
 
            camera.rect = rect;
        }
}
								
}
