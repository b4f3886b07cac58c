/*
 * Derives left/right movement flags from horizontal drags inside a screen region that covers the
 * lower-left area. Each Update resizes and recentres a box collider in world space over that
 * region, then checks every touch against it. A touch start records its position, and later moves
 * inside the box compare against that start point to choose a direction. When no touch is in the
 * box, both flags read false.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MobileMovementArea : MonoBehaviour
{
    public Hero hero;
    public BoxCollider2D box;
    public Vector2 previousTouchPosition;
    public bool movingRight;
    public bool movingLeft;

    public void Awake()
    {
    }

    public void Update()
    {
        bool wasMovingRight = this.movingRight;
        bool wasMovingLeft = this.movingLeft;

        this.movingRight = false;
        this.movingLeft = false;

        // Spans screen pixels from (0, 0) to 50% of width and 75% of height, converted to world
        // space. The collider is refitted every frame, so it follows camera movement and screen
        // size changes.
        Vector3 topLeft = Camera.main.ScreenToWorldPoint(Vector3.zero);
        Vector3 bottomRight = Camera.main.ScreenToWorldPoint(new Vector3((Screen.width * 0.5f), (Screen.height * 0.75f), 0));

        this.transform.position = ((topLeft + bottomRight) * 0.5f);

        float x = bottomRight.x - topLeft.x;
        float y = bottomRight.y - topLeft.y;
        Vector2 boxSizeWidth = this.box.size;
        boxSizeWidth.x = x;
        this.box.size = boxSizeWidth;

        Vector2 boxSizeHeight = this.box.size;
        boxSizeHeight.y = y;
        this.box.size = boxSizeHeight;

        if (Input.touchCount > 0)
        {
            Touch[] touches = Input.touches;
            for (int touchIndex = 0; (touchIndex < touches.Length); touchIndex++)
            {
                Touch i = touches[touchIndex];
                Vector2 touchingInputPosition = i.position;
                // Mirrors a negative x back onto the screen, the same way MobileButtonArea does.
                if (touchingInputPosition.x < 0)
                {
                    touchingInputPosition.x *= -1;
                    touchingInputPosition.x = (Mathf.Abs((touchingInputPosition.x - Screen.width)));
                }
                if (this.box.OverlapPoint(Camera.main.ScreenToWorldPoint(touchingInputPosition)))
                {
                    Touch touch = i;
                    if (touch.phase == TouchPhase.Began)
                    {
                        // Only updated when a touch begins, so direction is measured from the
                        // start point. For example, a touch starting at x = 200 reads right at 230
                        // and left at 190.
                        this.previousTouchPosition = touchingInputPosition;
                    }
                    else if (touch.phase == TouchPhase.Moved)
                    {
                        if (touchingInputPosition.x > this.previousTouchPosition.x)
                        {
                            this.movingRight = true;
                        }
                        else if (touchingInputPosition.x < this.previousTouchPosition.x)
                        {
                            this.movingLeft = true;
                        }
                        else
                        {
                            // A move with no horizontal change, or a stationary touch, keeps the
                            // previous frame's direction.
                            this.movingRight = wasMovingRight;
                            this.movingLeft = wasMovingLeft;
                        }
                    }
                    else if (touch.phase == TouchPhase.Stationary)
                    {
                        this.movingRight = wasMovingRight;
                        this.movingLeft = wasMovingLeft;
                    }
                }
            }
        }
    }
}
