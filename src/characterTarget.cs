/*
 * Sizes a target box, colours its outline and drives the sound on a shared controller.
 * scaleSuccessBox resizes the shapeContainer child and shifts the object along y to allow for the
 * size change. It also hands a character name to the targetTrigger child and resets the
 * controller's inSlot audio to low volume and pitch 1. inflate and deflate then step that pitch up
 * or down by 0.2, replay the sound, and widen or narrow every LineRenderer under the object. Each
 * method looks up the object named Controller on every call and reaches members by name at run
 * time, so a misspelled member name fails only when that line runs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class characterTarget : MonoBehaviour
{
	string charName = string.Empty;
	
	/// <summary>
	/// All parameters arrive untyped: xx, yy and zz are unboxed to float for the new scale, and
	/// gravDirection only ever appears as a multiplier. Calling this resets the pitch to 1, which
	/// is the base that later inflate and deflate calls step from.
	/// </summary>
	public virtual void scaleSuccessBox(object xx, object yy, object zz, object gravDirection, object characterName)
	{
		// GameObject.Find returns null when no active object named Controller exists, and the
		// GetComponent call below then throws, so that object must be in the scene.
		GameObject gameController = GameObject.Find("Controller");
		object meshObject;
		System.Collections.IEnumerator iterator;
		object meshObject1;
		System.Collections.IEnumerator enumerator;
		object meshObject2;
		System.Collections.IEnumerator enumerator1;
		object meshObject3;
		System.Collections.IEnumerator enumerator2;
		// Volume is written through the component's inSlot member and then its audio; the
		// propagate call writes each changed value back up the chain, inner member first, in case
		// any link in it is a value type.
		object component = gameController.GetComponent(typeof(gameController));
		object obj = UnityScript.Lang.UnityRuntimeServices.GetProperty(component, "inSlot");
		object obj1 = UnityScript.Lang.UnityRuntimeServices.GetProperty(obj, "audio");
		Boo.Lang.Runtime.RuntimeServices.SetProperty(obj1, "volume", 0.1f);
		UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] { new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(obj, "audio", obj1), 
				new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(component, "inSlot", obj) });
		// Pitch goes back to exactly 1 here. inflate adds 0.2 and deflate subtracts 0.2 from
		// whatever the pitch is, so after this call one inflate gives 1.2, and inflate, inflate,
		// deflate also gives 1.2.
		object obj2 = gameController.GetComponent(typeof(gameController));
		object obj3 = UnityScript.Lang.UnityRuntimeServices.GetProperty(obj2, "inSlot");
		object obj4 = UnityScript.Lang.UnityRuntimeServices.GetProperty(obj3, "audio");
		Boo.Lang.Runtime.RuntimeServices.SetProperty(obj4, "pitch", 1);
		UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] { new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(obj3, "audio", obj4), 
				new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(obj2, "inSlot", obj3) });
		// New y is old y minus (old shapeContainer height / 2 + yy / 2) * gravDirection, read
		// before the next line replaces the scale; swapping the two lines would count the new
		// height twice. Example: old height 1, yy 3 and gravDirection 1 move y down by (0.5 + 1.5)
		// * 1 = 2, and gravDirection -1 moves it up by 2. x and z are kept.
		transform.position = new Vector3(transform.position[0], Boo.Lang.Runtime.RuntimeServices.UnboxSingle(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", transform.position[1], Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", transform.Find("shapeContainer").localScale[1] / 2, Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Division", yy, 2)), gravDirection))), transform.position[2]);
		// This line and the one above both need a direct child named shapeContainer;
		// transform.Find returns null otherwise and the scale access throws.
		transform.Find("shapeContainer").localScale = new Vector3(Boo.Lang.Runtime.RuntimeServices.UnboxSingle(xx), Boo.Lang.Runtime.RuntimeServices.UnboxSingle(yy), Boo.Lang.Runtime.RuntimeServices.UnboxSingle(zz));
		// The name goes to the targetTrigger component on the child named targetTrigger; this
		// object's own charName field is left as it is.
		Boo.Lang.Runtime.RuntimeServices.SetProperty(transform.Find("targetTrigger").GetComponent(typeof(targetTrigger)), "charName", characterName);
		// GetComponentsInChildren also returns a LineRenderer on this object itself and by default
		// skips inactive children; the four loops below all walk this same array.
		meshObject = GetComponentsInChildren(typeof(LineRenderer));
		iterator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(meshObject);
		// Three passes set red, green and blue to 255, one channel per pass. Color is a struct, so
		// each pass writes the changed colour back into the material and the material back into
		// the renderer. Reading renderer.material gives each renderer its own material instance,
		// so objects that share the original material are not recoloured.
		while (iterator.MoveNext())
		{
			meshObject1 = iterator.Current;
			object obj5 = UnityScript.Lang.UnityRuntimeServices.GetProperty(meshObject1, "material");
			object obj6 = UnityScript.Lang.UnityRuntimeServices.GetProperty(obj5, "color");
			Boo.Lang.Runtime.RuntimeServices.SetProperty(obj6, "r", 255);
			UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] { new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(obj5, "color", obj6), 
				new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(meshObject1, "material", obj5) });
			UnityScript.Lang.UnityRuntimeServices.Update(iterator, meshObject1);
		}
		enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(meshObject);
		while (enumerator.MoveNext())
		{
			meshObject2 = enumerator.Current;
			object obj7 = UnityScript.Lang.UnityRuntimeServices.GetProperty(meshObject2, "material");
			object obj8 = UnityScript.Lang.UnityRuntimeServices.GetProperty(obj7, "color");
			Boo.Lang.Runtime.RuntimeServices.SetProperty(obj8, "g", 255);
			UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] { new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(obj7, "color", obj8), 
				new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(meshObject2, "material", obj7) });
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator, meshObject2);
		}
		enumerator1 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(meshObject);
		while (enumerator1.MoveNext())
		{
			meshObject3 = enumerator1.Current;
			object obj9 = UnityScript.Lang.UnityRuntimeServices.GetProperty(meshObject3, "material");
			object obj10 = UnityScript.Lang.UnityRuntimeServices.GetProperty(obj9, "color");
			Boo.Lang.Runtime.RuntimeServices.SetProperty(obj10, "b", 255);
			UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] { new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(obj9, "color", obj10), 
				new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(meshObject3, "material", obj9) });
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator1, meshObject3);
		}
		// A width of 0.05 at both ends matches deflate, while inflate uses 0.1, so these three
		// methods switch the lines between two widths.
		enumerator2 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(meshObject);
		while (enumerator2.MoveNext())
		{
			object obj11 = enumerator2.Current;
			UnityScript.Lang.UnityRuntimeServices.Invoke(obj11, "SetWidth", new object[] { .05f, .05f }, typeof(MonoBehaviour));
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, obj11);
		}
	}
	
	/// <summary>
	/// Raises the controller sound's pitch by 0.2 from its current value, replays it, recolours the
	/// lines the same way scaleSuccessBox does, and widens them to 0.1. No upper bound is applied:
	/// five calls starting from pitch 1 reach 2.0.
	/// </summary>
	public virtual void inflate()
	{
		GameObject gameController = GameObject.Find("Controller");
		object meshObject;
		System.Collections.IEnumerator iterator;
		object meshObject1;
		System.Collections.IEnumerator enumerator;
		object meshObject2;
		System.Collections.IEnumerator enumerator1;
		object meshObject3;
		System.Collections.IEnumerator enumerator2;
		object pitch =	
			Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(gameController.GetComponent(typeof(gameController)), "inSlot"), "audio"), "pitch"), .2f);
		object component = gameController.GetComponent(typeof(gameController));
		object obj1 = UnityScript.Lang.UnityRuntimeServices.GetProperty(component, "inSlot");
		object obj2 = UnityScript.Lang.UnityRuntimeServices.GetProperty(obj1, "audio");
		Boo.Lang.Runtime.RuntimeServices.SetProperty(obj2, "pitch", pitch);
		UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] { new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(obj1, "audio", obj2), 
				new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(component, "inSlot", obj1) });
		// Play comes after the new pitch is stored, so the clip restarts from the beginning at the
		// raised pitch.
		UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(gameController.GetComponent(typeof(gameController)), "inSlot"), "audio"), "Play", new object[0], typeof(MonoBehaviour));
		meshObject = GetComponentsInChildren(typeof(LineRenderer));
		iterator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(meshObject);
		while (iterator.MoveNext())
		{
			meshObject1 = iterator.Current;
			object obj3 = UnityScript.Lang.UnityRuntimeServices.GetProperty(meshObject1, "material");
			object obj4 = UnityScript.Lang.UnityRuntimeServices.GetProperty(obj3, "color");
			Boo.Lang.Runtime.RuntimeServices.SetProperty(obj4, "r", 255);
			UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] { new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(obj3, "color", obj4), 
				new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(meshObject1, "material", obj3) });
			UnityScript.Lang.UnityRuntimeServices.Update(iterator, meshObject1);
		}
		enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(meshObject);
		while (enumerator.MoveNext())
		{
			meshObject2 = enumerator.Current;
			object obj5 = UnityScript.Lang.UnityRuntimeServices.GetProperty(meshObject2, "material");
			object obj6 = UnityScript.Lang.UnityRuntimeServices.GetProperty(obj5, "color");
			Boo.Lang.Runtime.RuntimeServices.SetProperty(obj6, "g", 255);
			UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] { new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(obj5, "color", obj6), 
				new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(meshObject2, "material", obj5) });
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator, meshObject2);
		}
		enumerator1 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(meshObject);
		while (enumerator1.MoveNext())
		{
			meshObject3 = enumerator1.Current;
			object obj7 = UnityScript.Lang.UnityRuntimeServices.GetProperty(meshObject3, "material");
			object obj8 = UnityScript.Lang.UnityRuntimeServices.GetProperty(obj7, "color");
			Boo.Lang.Runtime.RuntimeServices.SetProperty(obj8, "b", 255);
			UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] { new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(obj7, "color", obj8), 
				new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(meshObject3, "material", obj7) });
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator1, meshObject3);
		}
		enumerator2 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(meshObject);
		while (enumerator2.MoveNext())
		{
			object obj9 = enumerator2.Current;
			// 0.1 is the wider width; deflate and scaleSuccessBox bring it back to 0.05.
			UnityScript.Lang.UnityRuntimeServices.Invoke(obj9, "SetWidth", new object[] { .1f, .1f }, typeof(MonoBehaviour));
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, obj9);
		}
	}
	
	/// <summary>
	/// Mirror of inflate: lowers the pitch by 0.2, replays the sound, recolours the lines and
	/// narrows them to 0.05. No lower bound is applied here: five calls starting from pitch 1 bring
	/// it to about 0, and further calls push it below 0.
	/// </summary>
	public virtual void deflate()
	{
		GameObject gameController = GameObject.Find("Controller");
		object meshObject;
		System.Collections.IEnumerator iterator;
		object meshObject1;
		System.Collections.IEnumerator enumerator;
		object meshObject2;
		System.Collections.IEnumerator enumerator1;
		object meshObject3;
		System.Collections.IEnumerator enumerator2;
		object pitch =	
			Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(gameController.GetComponent(typeof(gameController)), "inSlot"), "audio"), "pitch"), .2f);
		object component = gameController.GetComponent(typeof(gameController));
		object obj1 = UnityScript.Lang.UnityRuntimeServices.GetProperty(component, "inSlot");
		object obj2 = UnityScript.Lang.UnityRuntimeServices.GetProperty(obj1, "audio");
		Boo.Lang.Runtime.RuntimeServices.SetProperty(obj2, "pitch", pitch);
		UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] { new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(obj1, "audio", obj2), 
				new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(component, "inSlot", obj1) });
		UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.GetProperty(gameController.GetComponent(typeof(gameController)), "inSlot"), "audio"), "Play", new object[0], typeof(MonoBehaviour));
		meshObject = GetComponentsInChildren(typeof(LineRenderer));
		iterator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(meshObject);
		while (iterator.MoveNext())
		{
			meshObject1 = iterator.Current;
			object obj3 = UnityScript.Lang.UnityRuntimeServices.GetProperty(meshObject1, "material");
			object obj4 = UnityScript.Lang.UnityRuntimeServices.GetProperty(obj3, "color");
			Boo.Lang.Runtime.RuntimeServices.SetProperty(obj4, "r", 255);
			UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] { new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(obj3, "color", obj4), 
				new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(meshObject1, "material", obj3) });
			UnityScript.Lang.UnityRuntimeServices.Update(iterator, meshObject1);
		}
		enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(meshObject);
		while (enumerator.MoveNext())
		{
			meshObject2 = enumerator.Current;
			object obj5 = UnityScript.Lang.UnityRuntimeServices.GetProperty(meshObject2, "material");
			object obj6 = UnityScript.Lang.UnityRuntimeServices.GetProperty(obj5, "color");
			Boo.Lang.Runtime.RuntimeServices.SetProperty(obj6, "g", 255);
			UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] { new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(obj5, "color", obj6), 
				new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(meshObject2, "material", obj5) });
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator, meshObject2);
		}
		enumerator1 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(meshObject);
		while (enumerator1.MoveNext())
		{
			meshObject3 = enumerator1.Current;
			object obj7 = UnityScript.Lang.UnityRuntimeServices.GetProperty(meshObject3, "material");
			object obj8 = UnityScript.Lang.UnityRuntimeServices.GetProperty(obj7, "color");
			Boo.Lang.Runtime.RuntimeServices.SetProperty(obj8, "b", 255);
			UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] { new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(obj7, "color", obj8), 
				new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(meshObject3, "material", obj7) });
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator1, meshObject3);
		}
		enumerator2 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(meshObject);
		while (enumerator2.MoveNext())
		{
			object obj9 = enumerator2.Current;
			// Width returns to the same 0.05 that scaleSuccessBox sets, so one deflate undoes one
			// inflate's width change while the pitch keeps counting down on every call.
			UnityScript.Lang.UnityRuntimeServices.Invoke(obj9, "SetWidth", new object[] { .05f, .05f }, typeof(MonoBehaviour));
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, obj9);
		}
	}
	
	public virtual void Update()
	{
	}
}
