/*
 * Drives a tutorial mask that cuts an elliptical opening into a sprite material and places a
 * matching collider, then tweens the mask in or out.
 */
using UnityEngine;

public class SceneMask : Regist
{
    public static Material Material;
    public static BoxCollider2D BoxCollider;

    public override bool RegistImmed()
    {
        if (base.RegistImmed()) return true;

        enabled = true;

        Material = GetComponent<SpriteRenderer>().material;
        BoxCollider = ManaReso.Get<BoxCollider2D>("TutorialCollider");
        return false;
    }

    public static void SetArea(Transform tra, Vector3 screenPos, float radiusX, float radiusY)
    {
        Material.SetFloat("_RadiusX", radiusX);
        Material.SetFloat("_RadiusY", radiusY);
        Material.SetVector("_Center", screenPos);
        BoxCollider.transform.SetX(tra.position.x);
        BoxCollider.transform.SetY(tra.position.y);
        // The collider scales with the radii, for example radiusX 2 and radiusY 1 give a 72 by 20
        // box.
        BoxCollider.size = new Vector2(36 * radiusX, 20 * radiusY);

        ManaReso.Get("TutorialMask").TweenForSr();
    }

    public static void ClearArea()
    {
        // Zeroing radii, center and collider size removes the opening before the mask tweens back.
        Material.SetFloat("_RadiusX", 0);
        Material.SetFloat("_RadiusY", 0);
        Material.SetVector("_Center", new Vector2(0, 0));
        BoxCollider.transform.SetX(0);
        BoxCollider.transform.SetY(0);
        BoxCollider.size = new Vector2();

        ManaReso.Get("TutorialMask").TweenBacSr();
    }
}
