/*
 * Drives the slide, scale, shake and colour tweens for one menu entry as focus moves through a
 * vertical menu. Awake copies the colours and box sizes from the menuController on the object
 * named "Controller", so that component must exist before any move method is called. Each move
 * method reads those copied values at call time to work out its tween targets.
 */
using UnityEngine;

public class menuItem : MonoBehaviour {
	
	public object standardColor;
	public object highlightColor;
	public object menuBoxSmall;
	public object menuBoxBig;
	public object menuBoxGap;
	private object cam;

	/// <summary>
	/// Converts the loosely typed size fields for the vector arithmetic; a null field converts to
	/// 0.
	/// </summary>
	private static float AsFloat(object value){
		return System.Convert.ToSingle(value);
	}

	/// <summary>
	/// Each value is copied once, so later changes on the controller are not seen by this item.
	/// </summary>
	public virtual void Awake(){
		var cameraObject = GameObject.Find("Main Camera");
		var controller = GameObject.Find("Controller");
		highlightColor = ((menuController)controller.GetComponent(typeof(menuController))).highlightColor;
		standardColor = ((menuController)controller.GetComponent(typeof(menuController))).standardColor;
		menuBoxSmall = ((menuController)controller.GetComponent(typeof(menuController))).menuBoxSmall;
		menuBoxBig = ((menuController)controller.GetComponent(typeof(menuController))).menuBoxBig;
		menuBoxGap = ((menuController)controller.GetComponent(typeof(menuController))).menuBoxGap;
	}
	
	public virtual void OutOfFocusUp (){
		var controller = GameObject.Find("Controller");
		cam = GameObject.Find("Main Camera");
		
		// Parks the item one slot above the focused box: y = (big-small)/2 + gap + small. With big
		// 2, small 1 and gap 0.5 that gives 0.5 + 0.5 + 1 = 2, at depth z = 3.
		iTween.MoveTo(this.gameObject, new Vector3(0,(((AsFloat(menuBoxBig)-AsFloat(menuBoxSmall))/2)+AsFloat(menuBoxGap)+AsFloat(menuBoxSmall)+0),3), 0.3f);
		iTween.ScaleTo(this.gameObject, new Vector3(AsFloat(menuBoxSmall), AsFloat(menuBoxSmall), 0), 0.2f);
		iTween.ColorTo(this.gameObject, (Color)standardColor, 0.3f);
		
		}
	
	public virtual void OutOfFocusDown (){
		var controller = GameObject.Find("Controller");
		cam = GameObject.Find("Main Camera");
		
		// Mirror of the upward case, so the same sizes give y = -2.
		iTween.MoveTo(this.gameObject, new Vector3(0,((-((AsFloat(menuBoxBig)-AsFloat(menuBoxSmall))/2)-AsFloat(menuBoxGap)-AsFloat(menuBoxSmall))+0),3), 0.3f);
		iTween.ScaleTo(this.gameObject, new Vector3(AsFloat(menuBoxSmall), AsFloat(menuBoxSmall), 0), 0.2f);
		iTween.ColorTo(this.gameObject, (Color)standardColor, 0.3f);
		}
	
	public virtual void IntoFocusUp (){
		var controller = GameObject.Find("Controller");
		cam = GameObject.Find("Main Camera");
		
		// Both focus directions use the same target. x = (small-big)/2 shifts the enlarged box
		// left (-0.5 for small 1, big 2), and z = 1 puts it in front of the items at z = 3.
		iTween.MoveTo(this.gameObject, new Vector3((AsFloat(menuBoxSmall)-AsFloat(menuBoxBig))/2,0,1), 0.3f);
		iTween.ShakeRotation(this.gameObject, new Vector3(0,0,20),0.6f);
		iTween.ScaleTo(this.gameObject, new Vector3(AsFloat(menuBoxBig), AsFloat(menuBoxBig), 0), 0.5f);
		iTween.ColorTo(this.gameObject, (Color)highlightColor, 0.3f);
		
		}
	
	public virtual void IntoFocusDown (){
		var controller = GameObject.Find("Controller");
		cam = GameObject.Find("Main Camera");
		
		iTween.MoveTo(this.gameObject, new Vector3((AsFloat(menuBoxSmall)-AsFloat(menuBoxBig))/2,0,1), 0.3f);
		iTween.ShakeRotation(this.gameObject, new Vector3(0,0,20),0.6f);
		iTween.ScaleTo(this.gameObject, new Vector3(AsFloat(menuBoxBig), AsFloat(menuBoxBig), 0), 0.5f);
		iTween.ColorTo(this.gameObject, (Color)highlightColor, 0.3f);
		}
	
	public virtual void offFocusDown (){
		var controller = GameObject.Find("Controller");
		cam = GameObject.Find("Main Camera");

		// Steps relative to the current position, which may be mid-tween, by one small box plus
		// one gap.
		iTween.MoveTo(this.gameObject, new Vector3(0,((transform.position.y-AsFloat(menuBoxSmall)-AsFloat(menuBoxGap))+0),3), 0.3f);
		}
	
	public virtual void offFocusUp (){
		var controller = GameObject.Find("Controller");
		cam = GameObject.Find("Main Camera");

		iTween.MoveTo(this.gameObject, new Vector3(0,((transform.position.y+AsFloat(menuBoxSmall)+AsFloat(menuBoxGap))+0),3), 0.3f);
		}
	
	public virtual void Update (){
	}
	
	public virtual void Main (){
	}
}
