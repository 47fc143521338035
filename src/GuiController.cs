/*
 * Draws a full-screen IMGUI overlay in a fixed 1600x800 virtual canvas: timed text labels, a noise
 * layer, character icons during gameplay, a fading blackout and loading image, and black bars
 * outside the canvas. Each text label is spread across the GuiText arrays at one shared index, so
 * spawnText appends to every array and OnGUI moves, grows, shrinks and removes entries at that
 * index. FixedUpdate fades the blackout until fadeOut halts it and tweens it back through iTween
 * callbacks. Subtitle texts and voice objects are queued in pairs and played one at a time by
 * updateSubtitle.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class GuiController : MonoBehaviour {
    /// <summary>
    /// Indexed by the fontNo passed to spawnText; each style also measures its text for sizing.
    /// </summary>
    public GUIStyle[] fonts = new GUIStyle[2];
    public float growSpeed = 200;
    public float shrinkSpeed = 600;
    public GameObject cameraObject;
    public bool shouldFadeIn = true;
    public bool shouldShowLoadingTexture = true;
    public Texture blackoutTexture;
    public Texture loadingTexture;
    public Texture noiseOverlayTexture;
    public Texture characterTexture;
    public Texture arrowTexture;
    public Texture tutorialTexture;
    public int tutorialWidth;
    public bool isGameplay;
    public Texture blankModeTexture;
    /// <summary>
    /// Parallel arrays: index i in each one belongs to the same label, so every add or removal must
    /// touch all of them together.
    /// </summary>
    public Array GuiTextString = new Array();
    public Array GuiTextFont = new Array();
    public Array GuiTextLocation = new Array();
    public Array GuiTextTriggered = new Array();
    public Array GuiTextDelay = new Array();
    public Array GuiTextLifeSpan = new Array();
    /// <summary>
    /// Width of the label's drawing rect, starting at 0 and growing toward the measured text width.
    /// </summary>
    public Array GuiTextCurrentWidth = new Array();
    public Array GuiTextInfinite = new Array();
    public Array GuiTextXMove = new Array();
    public Array GuiTextYMove = new Array();
    public Array GuiTextAlign = new Array();
    private bool shouldBeClear = true;
    private Color blackoutColor = new Color(1, 1, 1, 1);
    private Color loadColor = Color.white;
    /// <summary>
    /// One scale per character icon index, grown each frame in OnGUI up to 20.
    /// </summary>
    private Array IconScales = new Array();
    internal float currentSubtitleDuration;
    internal Array subtitleQueueList = new Array();
    private Array VOQueueList = new Array();
    /// <summary>
    /// Zero means the queue head has not started playing yet; otherwise it counts seconds since it
    /// started.
    /// </summary>
    internal float subtitleTimer;
    private float musicVolume = 1f;

    public void Awake() {
        // With fade-in the screen starts fully covered, and the loading image shows only when both
        // flags are set.
        if (shouldFadeIn) blackoutColor.a = 1; else blackoutColor.a = 0;
        if (shouldShowLoadingTexture && shouldFadeIn) loadColor.a = 1; else loadColor.a = 0;
    }
    public void FixedUpdate() {
        updateSubtitle();
        if (shouldBeClear) {
            if (blackoutColor.a>0) {
                // From alpha 1 this takes 200 fixed steps to clear, while the loading image at
                // 0.05 per step clears in 20 but only fades while the blackout is still above
                // zero.
                blackoutColor.a -= 0.005f;
                if (shouldShowLoadingTexture) {
                    if (loadColor.a > 0) loadColor.a -= 0.05f;
                }
            }
        }
    }
    public void spawnText(object textString, object fontNo, object locationX, object locationY, object delayTime, object lifeSpan, object infinite, object xMove, object yMove, object align)
    {
        GuiTextString.Push(textString);
        GuiTextFont.Push(fontNo);
        // Spawn time, used with delay and lifespan to decide when the label grows and shrinks.
        GuiTextTriggered.Push(Time.time);
        GuiTextDelay.Push(delayTime);
        GuiTextLifeSpan.Push(lifeSpan);
        GuiTextCurrentWidth.Push(0);
        GuiTextInfinite.Push(infinite);
        GuiTextXMove.Push(xMove);
        GuiTextYMove.Push(yMove);
        
        string tempString = (string)textString;
        GUIContent tempContent = new GUIContent(tempString);
        var tempFont = fonts[System.Convert.ToInt32(fontNo)];
        var tempSize = tempFont.CalcSize(tempContent);
        
        // Right alignment shifts the left edge by the measured width, e.g. x 1600 with text 300
        // wide stores x 1300.
        if (Equals(align, "right")) {
            GuiTextLocation.Push(new Vector2(System.Convert.ToSingle(locationX)-tempSize[0], System.Convert.ToSingle(locationY)));
        } else {
            GuiTextLocation.Push(new Vector2(System.Convert.ToSingle(locationX), System.Convert.ToSingle(locationY)));
        }
    }
    public void clearText(object delayTime)
    {
        GuiTextString = new Array();
        GuiTextFont = new Array();
        GuiTextLocation = new Array();
        GuiTextTriggered = new Array();
        GuiTextDelay = new Array();
        GuiTextLifeSpan = new Array();
        GuiTextCurrentWidth = new Array();
        GuiTextInfinite = new Array();
        GuiTextXMove = new Array();
        GuiTextYMove = new Array();
        GuiTextAlign = new Array();
    }
    public void OnGUI() {
        
        // Maps the 1600x800 canvas onto the camera viewport in pixels; with a full-screen rect on
        // 1920x1080 the scale is 1.2 by 1.35.
        GUI.matrix = Matrix4x4.TRS(new Vector3(cameraObject.camera.rect.x*Screen.width,cameraObject.camera.rect.y*Screen.height,0), Quaternion.identity, new Vector3 (Screen.width*cameraObject.camera.rect.width/1600.0f, Screen.height*cameraObject.camera.rect.height/800.0f, 1));
        
        //Draw tutorial texture
        if (tutorialWidth==0) {
        } else {
            GUI.DrawTexture(new Rect(1600-tutorialWidth-10, 10, tutorialWidth, 20), tutorialTexture);
        }
        
        //Iterate through GUI text
        for (var i = 0; i < GuiTextString.length; i++) {
            // xMove and yMove are velocities in canvas units per second, applied each OnGUI call.
            GuiTextLocation[i] = new Vector2(((Vector2)GuiTextLocation[i])[0]+System.Convert.ToSingle(GuiTextXMove[i])*Time.deltaTime,((Vector2)GuiTextLocation[i])[1]+System.Convert.ToSingle(GuiTextYMove[i])*Time.deltaTime);
            
            string tempString = (string)GuiTextString[i];
            GUIContent tempContent = new GUIContent(tempString);
            var tempFont = fonts[System.Convert.ToInt32(GuiTextFont[i])];
            var tempSize = tempFont.CalcSize(tempContent);
            
            // The rect is only as wide as the current width, so the label is drawn within a box
            // that widens and narrows over time.
            GUI.Label(new Rect(((Vector2)GuiTextLocation[i])[0],((Vector2)GuiTextLocation[i])[1],System.Convert.ToSingle(GuiTextCurrentWidth[i]),tempSize.y), tempString, tempFont);
            // Until the delay passes the width stays 0.
            if (Time.time < System.Convert.ToSingle(GuiTextDelay[i])+System.Convert.ToSingle(GuiTextTriggered[i])) continue;
            // Live window: spawned at 10 with delay 1 and lifespan 3 grows from 11 to 14, then
            // shrinks; infinite labels never reach the shrink branch.
            if (Time.time < System.Convert.ToSingle(GuiTextLifeSpan[i])+System.Convert.ToSingle(GuiTextDelay[i])+System.Convert.ToSingle(GuiTextTriggered[i]) || System.Convert.ToBoolean(GuiTextInfinite[i])) {
                // Once past full width it is pinned at width plus 1 so growth stops.
                if (System.Convert.ToSingle(GuiTextCurrentWidth[i]) > tempSize.x) {
                    GuiTextCurrentWidth[i] = tempSize.x+1;
                } else {
                    GuiTextCurrentWidth[i] = System.Convert.ToSingle(GuiTextCurrentWidth[i]) + growSpeed*Time.deltaTime;
                }
            } else {
                // Shrinks at shrinkSpeed; an entry is removed only on the call after its width
                // reaches zero or below.
                if (System.Convert.ToSingle(GuiTextCurrentWidth[i]) > 0) {
                    GuiTextCurrentWidth[i] = System.Convert.ToSingle(GuiTextCurrentWidth[i]) - shrinkSpeed*Time.deltaTime;
                } else {
                    GuiTextString.RemoveAt(i);
                    GuiTextFont.RemoveAt(i);
                    GuiTextLocation.RemoveAt(i);
                    GuiTextTriggered.RemoveAt(i);
                    GuiTextDelay.RemoveAt(i);
                    GuiTextLifeSpan.RemoveAt(i);
                    GuiTextCurrentWidth.RemoveAt(i);
                    GuiTextInfinite.RemoveAt(i);
                    GuiTextXMove.RemoveAt(i);
                    GuiTextYMove.RemoveAt(i);
                }

            }
        }
        
        GUI.color = Color.white;   
        // Drawn after the text, so the noise layer sits on top of it.
        GUI.DrawTexture(new Rect(0, 0, 1600, 800), noiseOverlayTexture);
        
        //Draw pawns
        if (isGameplay) {
            var charLength = gameObject.GetComponent<gameController>().charList.Length;
            for (int i=0; i < charLength; i++)
            {   
                // Icons are 20 wide and right-aligned; with 4 characters, index 0 sits at 1520.
                var tempX = 1600-20*charLength+20*i;
                var charInstance = GameObject.Find((string)gameObject.GetComponent<gameController>().charList[i]);
                // A character with zero x scale gets no icon.
                if (charInstance.transform.localScale[0]==0) {
                    continue;
                }
      
                // Adds 0.5 per OnGUI call, capped at 20; the (20-iconScale)/2 offsets keep the
                // icon centred in its 20x20 cell while it grows.
                IconScales[i] = System.Convert.ToSingle(IconScales[i]) + 0.5f;
                if (System.Convert.ToSingle(IconScales[i]) > 20) IconScales[i] = 20f;
                float iconScale = System.Convert.ToSingle(IconScales[i]);
                
                //Draw character
                GUI.color = charInstance.GetComponent<playerScript>().characterColor;
                GUI.DrawTexture(new Rect(tempX + ((20-iconScale)/2), 780+((20-iconScale)/2), iconScale, iconScale), characterTexture);   
                //Draw character masked
                GUI.color = charInstance.GetComponent<playerScript>().characterBlankColor;   
                // Second pass tints the same cell with the character's blank colour using the
                // blank-mode texture.
                GUI.DrawTexture(new Rect(tempX + ((20-iconScale)/2), 780+((20-iconScale)/2), iconScale, iconScale), blankModeTexture);   
            }
            GUI.color = Color.white;
            if (gameObject.GetComponent<gameController>().playerControl) {
                // charCurrentNo is treated as 1-based, so the arrow sits over cell
                // charCurrentNo-1.
                var tempX2 = 1600-20*charLength+(gameObject.GetComponent<gameController>().charCurrentNo-1)*20;
                GUI.DrawTexture(new Rect(tempX2+6.25f, 765, 7.5f, 7.5f), arrowTexture);   
            }
        }
        
        // Drawn late so the blackout covers everything above, including icons and text.
        GUI.color = blackoutColor;
        GUI.DrawTexture(new Rect(0, 0, 1600, 800), blackoutTexture);
               
        GUI.color = loadColor;   
        GUI.DrawTexture(new Rect(750, 350, 100, 100), loadingTexture, ScaleMode.ScaleToFit);
        
        //Anamorphic black bar
        GUI.color = Color.black;
        // These bars fill the area outside the canvas, covering any space the viewport mapping
        // leaves beyond 1600x800.
        GUI.depth = -100;
        GUI.DrawTexture(new Rect(0, -2000, 1600, 2000), blackoutTexture);
        GUI.DrawTexture(new Rect(0, 800, 1600, 2000), blackoutTexture);
        
        //Side black bar
        GUI.DrawTexture(new Rect(-2000, -2000, 2000, 4800), blackoutTexture);
        GUI.DrawTexture(new Rect(1600, -2000, 2000, 4800), blackoutTexture);
        
    }
    
    /// <summary>
    /// Stopping the FixedUpdate fade lets the tweens raise the blackout to 1 over 0.3s and the
    /// loading image over the last 0.15s, ignoring time scale.
    /// </summary>
    public void fadeOut () {
        shouldBeClear = false;
        // iTween calls changeBlackoutBox with each interpolated value.
        iTween.ValueTo(gameObject, iTween.Hash("ignoretimescale", true, "from", 0.0f, "to", 1.0f, "time", 0.3f, "onupdate", "changeBlackoutBox", "easetype", "easeInOutQuad"));
        iTween.ValueTo(gameObject, iTween.Hash("ignoretimescale", true, "from", 0.0f, "to", 1.0f, "time", 0.15f, "delay", 0.15f, "onupdate", "changeBlackoutText", "easetype", "easeInOutQuad"));
    }
    
    /// <summary>
    /// Text and voice object stay paired by position; updateSubtitle removes both heads together.
    /// </summary>
    public void addSubtitle(object subtitleText, object VOobject) {
        subtitleQueueList.Push(subtitleText);
        VOQueueList.Push(VOobject);
    }
    
    public void updateSubtitle() {
        if (subtitleQueueList.length==0) return;  
        if (subtitleTimer == 0) {
            // The voice object must carry an AudioSource with a clip; its length sets how long
            // this entry stays.
            currentSubtitleDuration = ((GameObject)VOQueueList[0]).audio.clip.length;
            subtitleTimer += Time.deltaTime;
            ((GameObject)VOQueueList[0]).audio.Play();
            // Ducks music to 0.2, then the second tween restores it to 1 after the clip length has
            // passed.
            iTween.ValueTo(gameObject, iTween.Hash("from", 1.0f, "to", 0.2f, "time", 0.2f, "onupdate", "changeMusicVolume", "easetype", "easeInOutQuad"));
            iTween.ValueTo(gameObject, iTween.Hash("from", 0.2f, "to", 1.0f, "time", 1.5f, "delay", currentSubtitleDuration, "onupdate", "changeMusicVolume", "easetype", "easeInOutQuad"));
        } else {
            subtitleTimer += Time.deltaTime;
            // The entry is held for clip length plus 2 seconds, then the next pair starts on the
            // following step.
            if (subtitleTimer>(currentSubtitleDuration+2)) {
                subtitleTimer = 0;
                subtitleQueueList.RemoveAt(0);
                VOQueueList.RemoveAt(0);
            }
        }
    }
    
    /// <summary>
    /// Tween callback; stores the interpolated music level.
    /// </summary>
    public void changeMusicVolume (object i) {
        musicVolume = System.Convert.ToSingle(i);
    }
    
    public void changeBlackoutBox (object i) {
        blackoutColor.a = System.Convert.ToSingle(i);
    }
    
    public void changeBlackoutText (object i) {
        loadColor.a = System.Convert.ToSingle(i);
    }
    
    public void Main() {
        // Fills slots 0 to 8 with 0 so each icon grows in from nothing.
        for(var i=0; i < 9; i++) IconScales.Push(0f);
    }
}
