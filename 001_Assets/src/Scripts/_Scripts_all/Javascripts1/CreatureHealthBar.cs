/*
 * Draws a screen-space health bar for a creature using two legacy GUITexture objects. The
 * foreground's width scales with the creature's health fraction, and a faint copy behind it always
 * spans the full width. Start builds both objects once, and LateUpdate recomputes both rectangles
 * every frame from the main camera. Enabling, disabling and destroying this component is mirrored
 * onto both textures.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;

[Serializable]
public class CreatureHealthBar : MonoBehaviour
{
    public BoxCollider2D coll;
    public GUITexture texture;
    public GUITexture backTexture;
    public Creature creature;
    public float worldWidth;

    public virtual void Start()
    {
        Hero hero = Hero.GetHero();
        // The bar is built from the hero UI's prefab and parented under the shared health-bar
        // container, not under the creature.
        texture = ((GameObject) Instantiate(hero.ui.prefabMaster.creatureHealthBarGuiTexture)).GetComponent<GUITexture>();
        texture.transform.parent = hero.ui.creatureHealthBars;
        Vector3 localPosition = texture.transform.localPosition;
        // The foreground sits at z -1 and the backing copy at z -2, so the foreground draws over
        // the backing.
        localPosition.z = -1;
        texture.transform.localPosition = localPosition;
        // Width comes from the collider scaled by the absolute world scale, because a flipped
        // creature has a negative x scale; for example, size.x 2 with lossyScale.x -1.5 gives 3
        // world units.
        worldWidth = coll.size.x*Mathf.Abs(transform.lossyScale.x);
        // The backing is cloned after the z change, then moved to its own depth and given a low
        // alpha.
        backTexture = (GUITexture) Instantiate(texture);
        Color color = backTexture.color;
        color.a = 0.235294119f;
        backTexture.color = color;
        Vector3 localPosition2 = backTexture.transform.localPosition;
        localPosition2.z = -2;
        backTexture.transform.localPosition = localPosition2;
    }
    public virtual void LateUpdate()
    {
        // Projecting two points worldWidth apart gives the bar's full width in pixels; for
        // example, 3 units at 40 pixels per unit gives 120.
        float num = Camera.main.WorldToScreenPoint(new Vector3(worldWidth, 0, 0)).x - Camera.main.WorldToScreenPoint(new Vector3(0, 0, 0)).x;
        Rect pixelInset;
        // The 1f factor forces float division; health 30 of 60 turns 120 pixels into 60.
        float num2 = num*(creature.health/((creature.maxHealth*1f)));
        pixelInset = texture.pixelInset;
        pixelInset.width = num2;
        texture.pixelInset = pixelInset;
        Vector3 vector3 = Camera.main.WorldToScreenPoint(transform.position);
        pixelInset = texture.pixelInset;
        // The left edge is the creature's screen x minus half the full width, so the full bar is
        // centred and the fill shrinks from the right.
        pixelInset.x = vector3.x - num*0.5f;
        texture.pixelInset = pixelInset;
        pixelInset = texture.pixelInset;
        pixelInset.y = vector3.y;
        texture.pixelInset = pixelInset;
        pixelInset = backTexture.pixelInset;
        pixelInset.width = num;
        backTexture.pixelInset = pixelInset;
        pixelInset = backTexture.pixelInset;
        // The backing copies the foreground's position so both share the same left edge and
        // baseline.
        pixelInset.x = texture.pixelInset.x;
        backTexture.pixelInset = pixelInset;
        pixelInset = backTexture.pixelInset;
        pixelInset.y = texture.pixelInset.y;
        backTexture.pixelInset = pixelInset;
    }

    public virtual void OnDestroy()
    {
        // Both textures live outside this object's hierarchy, so they would outlive the creature
        // unless destroyed here.
        if (texture) Destroy(texture.gameObject);
        if (backTexture) Destroy(backTexture.gameObject);
    }
    public virtual void OnDisable()
    {
        if (texture) texture.gameObject.SetActive(false);
        if (backTexture) backTexture.gameObject.SetActive(false);
    }
    public virtual void OnEnable()
    {
        if (texture) texture.gameObject.SetActive(true);
        if (backTexture) backTexture.gameObject.SetActive(true);
    }
}
