/*
 * Casts a 2D shadow for this object by building a quad that stretches away from a scene light.
 * Awake instantiates a tinted copy of the shadow plane under the Controller object. Each Update
 * treats the object's transform as a box of localScale size centred on its position, and picks the
 * two silhouette corners as seen from the object named lightSource. It then pushes each corner 100
 * units further along the ray from the light and passes the four points to the shadow component's
 * warpToShape. When neither this generator nor the light is dynamic, the first Update clears the
 * awake flag, so the shape is computed once and then frozen.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class shadowGenerator : MonoBehaviour
{
    public bool shadowOn = true;

    public GameObject shadowPlane;

    /// <summary>
    /// When true, Update multiplies the local x and y scale by the parent's, so the box matches an
    /// object scaled through its parent; a parent must then exist.
    /// </summary>
    public bool isPlayer;

    /// <summary>
    /// When true, the shadow is recomputed every frame; when false, recomputing continues only
    /// while the light's own isDynamic property is true.
    /// </summary>
    public bool isDynamic;

    /// <summary>
    /// World z at which the shadow mesh is instantiated; the corner points passed to warpToShape
    /// all carry z 0.
    /// </summary>
    public int shadowDepth = 100;

    /// <summary>
    /// Instance of shadowPlane created in Awake; its renderer gets the tint and its shadow
    /// component receives the warped corners.
    /// </summary>
    private GameObject shadowMesh;

    /// <summary>
    /// Silhouette corners of the caster in world x/y, chosen each frame from the light's position;
    /// they keep the previous values when the light is inside the box.
    /// </summary>
    private Vector3 cornerLeft = new Vector3(0, 0);

    private Vector3 cornerRight = new Vector3(0, 0);

    /// <summary>
    /// Each corner moved away from the light until the larger axis of its offset reaches 100 units.
    /// </summary>
    private Vector3 cornerLeftProject = new Vector3(0, 0);

    private Vector3 cornerRightProject = new Vector3(0, 0);

    /// <summary>
    /// Gate for Update: set at the end of Awake, and cleared once a static shadow has been drawn,
    /// after which the mesh keeps its last shape.
    /// </summary>
    private bool awake;

    /// <summary>
    /// Holds this object's Transform typed as object, so position and localScale are read through
    /// RuntimeServices late binding and the arithmetic on them is done on boxed values.
    /// </summary>
    private object shadowcaster;

    /// <summary>
    /// Set when the light lies inside the caster's box, and cleared in the same Update after the
    /// fixed full-cover quad replaces the corners.
    /// </summary>
    private bool fullShadow;

    public virtual void Awake()
    {
        // Both lookups are by name; a missing object makes the member accesses below throw.
        var cameraObject = GameObject.Find("standardGameCamera");
        var cont = GameObject.Find("Controller");
        shadowMesh =
            (GameObject)
                UnityEngine.Object.Instantiate(shadowPlane, new Vector3(0, 0, shadowDepth), Quaternion.identity);
        // Keeps the mesh under the Controller object instead of under the caster.
        shadowMesh.transform.parent = cont.transform;
        // The shadow colour comes from the camera's clear colour, with red and green scaled to 82
        // percent and blue to 88 percent; a background of (0.5, 0.5, 0.5) gives a tint of (0.41,
        // 0.41, 0.44).
        var bgColor = cameraObject.camera.backgroundColor;
        bgColor.r = bgColor.r*0.82f;
        bgColor.g = bgColor.g*0.82f;
        bgColor.b = bgColor.b*0.88f;
        bgColor.a = 255;
        shadowMesh.renderer.material.color = bgColor;
        // Set last, so Update does nothing until the mesh exists and is tinted.
        awake = true;
    }


    public virtual void Update()
    {
        if (awake)
        {
            // Position and scale are read fresh each frame, so moving or rescaling the caster
            // changes the shadow while Update keeps running.
            shadowcaster = gameObject.transform;
            object shadowcasterWidth;
            object shadowcasterHeight;
            if (isPlayer)
            {
                shadowcasterWidth = RuntimeServices.InvokeBinaryOperator("op_Multiply",
                    RuntimeServices.GetSlice(shadowcaster, "localScale", new object[] {0}),
                    transform.parent.localScale[0]);
                shadowcasterHeight = RuntimeServices.InvokeBinaryOperator("op_Multiply",
                    RuntimeServices.GetSlice(shadowcaster, "localScale", new object[] {1}),
                    transform.parent.localScale[1]);
            }
            else
            {
                shadowcasterWidth = RuntimeServices.GetSlice(shadowcaster, "localScale", new object[] {0});
                shadowcasterHeight = RuntimeServices.GetSlice(shadowcaster, "localScale", new object[] {1});
            }
            // The light is looked up by name every frame; its x and y are tested against the box
            // edges at position plus or minus half the scale.
            var lightSource = GameObject.Find("lightSource");
            // The branches sort the light into regions: left of the box, right of it, directly
            // above, directly below, or inside. Comparisons are strict, so a light exactly on an
            // edge falls to the next test; for example, a light at the left edge's x and above the
            // top goes to the top-edge case.
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", lightSource.transform.position[0],
                RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                    RuntimeServices.GetSlice(shadowcaster, "position", new object[] {0}),
                    RuntimeServices.InvokeBinaryOperator("op_Division", shadowcasterWidth, 2)))))
            {
                // With the light on the left, the upper corner is top-right when the light is
                // above the top edge and top-left otherwise. Example: a box at (0,0) with scale
                // (2,1) and the light at (-5,3) gives cornerLeft (1,0.5).
                if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan",
                    lightSource.transform.position[1],
                    RuntimeServices.InvokeBinaryOperator("op_Addition",
                        RuntimeServices.GetSlice(shadowcaster, "position", new object[] {1}),
                        RuntimeServices.InvokeBinaryOperator("op_Division", shadowcasterHeight, 2)))))
                    cornerLeft = new Vector3(
                        RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition",
                            RuntimeServices.GetSlice(shadowcaster, "position", new object[] {0}),
                            RuntimeServices.InvokeBinaryOperator("op_Division", shadowcasterWidth, 2))),
                        RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition",
                            RuntimeServices.GetSlice(shadowcaster, "position", new object[] {1}),
                            RuntimeServices.InvokeBinaryOperator("op_Division", shadowcasterHeight, 2))), 0);
                else
                    cornerLeft = new Vector3(
                        RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                            RuntimeServices.GetSlice(shadowcaster, "position", new object[] {0}),
                            RuntimeServices.InvokeBinaryOperator("op_Division", shadowcasterWidth, 2))),
                        RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition",
                            RuntimeServices.GetSlice(shadowcaster, "position", new object[] {1}),
                            RuntimeServices.InvokeBinaryOperator("op_Division", shadowcasterHeight, 2))), 0);
                // The lower corner is bottom-left unless the light is below the bottom edge, in
                // which case bottom-right bounds the silhouette; in the example, 3 > -0.5, so
                // cornerRight is (-1,-0.5).
                if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan",
                    lightSource.transform.position[1],
                    RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                        RuntimeServices.GetSlice(shadowcaster, "position", new object[] {1}),
                        RuntimeServices.InvokeBinaryOperator("op_Division", shadowcasterHeight, 2)))))
                    cornerRight = new Vector3(
                        RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                            RuntimeServices.GetSlice(shadowcaster, "position", new object[] {0}),
                            RuntimeServices.InvokeBinaryOperator("op_Division", shadowcasterWidth, 2))),
                        RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                            RuntimeServices.GetSlice(shadowcaster, "position", new object[] {1}),
                            RuntimeServices.InvokeBinaryOperator("op_Division", shadowcasterHeight, 2))), 0);
                else
                    cornerRight = new Vector3(
                        RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition",
                            RuntimeServices.GetSlice(shadowcaster, "position", new object[] {0}),
                            RuntimeServices.InvokeBinaryOperator("op_Division", shadowcasterWidth, 2))),
                        RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                            RuntimeServices.GetSlice(shadowcaster, "position", new object[] {1}),
                            RuntimeServices.InvokeBinaryOperator("op_Division", shadowcasterHeight, 2))), 0);
            }
            else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan",
                lightSource.transform.position[0],
                RuntimeServices.InvokeBinaryOperator("op_Addition",
                    RuntimeServices.GetSlice(shadowcaster, "position", new object[] {0}),
                    RuntimeServices.InvokeBinaryOperator("op_Division", shadowcasterWidth, 2)))))
            {
                // Mirror of the left-hand case: here cornerRight takes the upper silhouette corner
                // and cornerLeft the lower one, so the two names swap sides.
                if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan",
                    lightSource.transform.position[1],
                    RuntimeServices.InvokeBinaryOperator("op_Addition",
                        RuntimeServices.GetSlice(shadowcaster, "position", new object[] {1}),
                        RuntimeServices.InvokeBinaryOperator("op_Division", shadowcasterHeight, 2)))))
                    cornerRight = new Vector3(
                        RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                            RuntimeServices.GetSlice(shadowcaster, "position", new object[] {0}),
                            RuntimeServices.InvokeBinaryOperator("op_Division", shadowcasterWidth, 2))),
                        RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition",
                            RuntimeServices.GetSlice(shadowcaster, "position", new object[] {1}),
                            RuntimeServices.InvokeBinaryOperator("op_Division", shadowcasterHeight, 2))), 0);
                else
                    cornerRight = new Vector3(
                        RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition",
                            RuntimeServices.GetSlice(shadowcaster, "position", new object[] {0}),
                            RuntimeServices.InvokeBinaryOperator("op_Division", shadowcasterWidth, 2))),
                        RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition",
                            RuntimeServices.GetSlice(shadowcaster, "position", new object[] {1}),
                            RuntimeServices.InvokeBinaryOperator("op_Division", shadowcasterHeight, 2))), 0);
                if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan",
                    lightSource.transform.position[1],
                    RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                        RuntimeServices.GetSlice(shadowcaster, "position", new object[] {1}),
                        RuntimeServices.InvokeBinaryOperator("op_Division", shadowcasterHeight, 2)))))
                    cornerLeft = new Vector3(
                        RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition",
                            RuntimeServices.GetSlice(shadowcaster, "position", new object[] {0}),
                            RuntimeServices.InvokeBinaryOperator("op_Division", shadowcasterWidth, 2))),
                        RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                            RuntimeServices.GetSlice(shadowcaster, "position", new object[] {1}),
                            RuntimeServices.InvokeBinaryOperator("op_Division", shadowcasterHeight, 2))), 0);
                else
                    cornerLeft = new Vector3(
                        RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                            RuntimeServices.GetSlice(shadowcaster, "position", new object[] {0}),
                            RuntimeServices.InvokeBinaryOperator("op_Division", shadowcasterWidth, 2))),
                        RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                            RuntimeServices.GetSlice(shadowcaster, "position", new object[] {1}),
                            RuntimeServices.InvokeBinaryOperator("op_Division", shadowcasterHeight, 2))), 0);
            }
            else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan",
                lightSource.transform.position[1],
                RuntimeServices.InvokeBinaryOperator("op_Addition",
                    RuntimeServices.GetSlice(shadowcaster, "position", new object[] {1}),
                    RuntimeServices.InvokeBinaryOperator("op_Division", shadowcasterHeight, 2)))))
            {
                // The light is within the box horizontally and above it, so the shadow hangs from
                // the top edge, with top-left as cornerRight and top-right as cornerLeft.
                cornerRight = new Vector3(
                    RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                        RuntimeServices.GetSlice(shadowcaster, "position", new object[] {0}),
                        RuntimeServices.InvokeBinaryOperator("op_Division", shadowcasterWidth, 2))),
                    RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition",
                        RuntimeServices.GetSlice(shadowcaster, "position", new object[] {1}),
                        RuntimeServices.InvokeBinaryOperator("op_Division", shadowcasterHeight, 2))), 0);
                cornerLeft = new Vector3(
                    RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition",
                        RuntimeServices.GetSlice(shadowcaster, "position", new object[] {0}),
                        RuntimeServices.InvokeBinaryOperator("op_Division", shadowcasterWidth, 2))),
                    RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition",
                        RuntimeServices.GetSlice(shadowcaster, "position", new object[] {1}),
                        RuntimeServices.InvokeBinaryOperator("op_Division", shadowcasterHeight, 2))), 0);
            }
            else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan",
                lightSource.transform.position[1],
                RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                    RuntimeServices.GetSlice(shadowcaster, "position", new object[] {1}),
                    RuntimeServices.InvokeBinaryOperator("op_Division", shadowcasterHeight, 2)))))
            {
                // The light is within the box horizontally and below it, so the shadow starts from
                // the bottom edge.
                cornerRight = new Vector3(
                    RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition",
                        RuntimeServices.GetSlice(shadowcaster, "position", new object[] {0}),
                        RuntimeServices.InvokeBinaryOperator("op_Division", shadowcasterWidth, 2))),
                    RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                        RuntimeServices.GetSlice(shadowcaster, "position", new object[] {1}),
                        RuntimeServices.InvokeBinaryOperator("op_Division", shadowcasterHeight, 2))), 0);
                cornerLeft = new Vector3(
                    RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                        RuntimeServices.GetSlice(shadowcaster, "position", new object[] {0}),
                        RuntimeServices.InvokeBinaryOperator("op_Division", shadowcasterWidth, 2))),
                    RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                        RuntimeServices.GetSlice(shadowcaster, "position", new object[] {1}),
                        RuntimeServices.InvokeBinaryOperator("op_Division", shadowcasterHeight, 2))), 0);
            }
            else
            {
                // The light is inside the box on both axes; the corners stay as they were and are
                // replaced by the fixed quad after projection.
                fullShadow = true;
            }
            // Offsets from the light to each corner, giving the direction in which the shadow
            // extends from that corner.
            float lightRateA = cornerLeft[0] - lightSource.transform.position[0];
            float lightRateB = cornerLeft[1] - lightSource.transform.position[1];
            float lightRateC = cornerRight[0] - lightSource.transform.position[0];
            float lightRateD = cornerRight[1] - lightSource.transform.position[1];
            // A zero offset counts as negative.
            var signX = lightRateA > 0 ? 1 : -1;
            var signY = lightRateB > 0 ? 1 : -1;
            float projectionScale;
            // Multiplying each offset by its own sign makes both non-negative, so this compares
            // absolute values.
            if (lightRateA*signX > lightRateB*signY)
            {
                // Divides by the larger component, so the factor stays finite unless the light
                // sits on the corner.
                projectionScale = 100/lightRateA*signX;
                // This evaluates as (100 / A) * signX, which equals 100 / |A| and is positive.
                // Continuing the example, the offset (6,-2.5) becomes (100,-41.67), putting
                // cornerLeftProject at (101,-41.17).
                lightRateA = 100*signX;
                lightRateB *= projectionScale;
            }
            else
            {
                // Here |B| is at least |A|, so B becomes the axis fixed at plus or minus 100, and
                // A is scaled by 100 / |B| to keep the offset's direction.
                projectionScale = 100/lightRateB*signY;
                lightRateB = 100*signY;
                lightRateA *= projectionScale;
            }
            // The same normalisation applies to the right corner: for (-1,-0.5) with the light at
            // (-5,3), the offset (4,-3.5) scales by 25 to (100,-87.5), so cornerRightProject is
            // (99,-88).
            signX = lightRateC > 0 ? 1 : -1;
            signY = lightRateD > 0 ? 1 : -1;
            if (lightRateC*signX > lightRateD*signY)
            {
                projectionScale = 100/lightRateC*signX;
                lightRateC = 100*signX;
                lightRateD *= projectionScale;
            }
            else
            {
                projectionScale = 100/lightRateD*signY;
                lightRateD = 100*signY;
                lightRateC *= projectionScale;
            }
            cornerLeftProject = new Vector3(cornerLeft[0] + lightRateA, cornerLeft[1] + lightRateB, 0);
            cornerRightProject = new Vector3(cornerRight[0] + lightRateC, cornerRight[1] + lightRateD, 0);
            // In the full-shadow case, the projection just computed from stale corners is
            // discarded in favour of a fixed 200 by 200 square around the world origin. The flag
            // is cleared so the next frame classifies the light afresh.
            if (fullShadow)
            {
                fullShadow = false;
                cornerLeft = new Vector3(-100, -100, 0);
                cornerRight = new Vector3(100, -100, 0);
                cornerLeftProject = new Vector3(-100, 100, 0);
                cornerRightProject = new Vector3(100, 100, 0);
            }
            // The point order is corner, its projection, the other projection, the other corner,
            // which traces the quad's outline. warpToShape is invoked by name, so a renamed method
            // fails only at run time.
            UnityRuntimeServices.Invoke(shadowMesh.GetComponent(typeof (shadow)), "warpToShape",
                new object[] {cornerLeft, cornerLeftProject, cornerRightProject, cornerRight}, typeof (MonoBehaviour));
            // A static caster keeps updating only while the light's lightSource component reports
            // isDynamic; otherwise awake is cleared and the mesh stays in its current shape.
            if (!isDynamic)
            {
                if (!RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(lightSource.GetComponent("lightSource"),
                    "isDynamic")))
                    awake = false;
            }
        }
    }
}
