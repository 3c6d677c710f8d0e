/*
 * Turns a mouse drag or a first-finger drag into direction flags that last one frame. Every Update
 * clears the flags, starts a drag on press or touch begin, ends it on release, and measures the
 * offset from the start point. Once that offset passes 50 pixels, one flag is set by the dominant
 * axis and the drag is reset, so a long drag yields a single swipe and the next swipe needs a new
 * press. PlayerMovement reads these flags through the properties.
 */
using UnityEngine;

public class SwipeControl : MonoBehaviour
{
    //Detect Swipe gestures

    private bool swipeUp;
    private bool swipeDown;
    private bool swipeLeft;
    private bool swipeRight;

    private bool isDraging = false;
    private Vector2 startTouch, swipeDelta;

    void Update ()
    {
        // Reset the Frame Every frame
        swipeUp = swipeDown = swipeLeft = swipeRight = false;
        // PC Controls
        if (Input.GetMouseButtonDown (0))
        {
            isDraging = true;
            startTouch = Input.mousePosition;
        }
        else if ( Input.GetMouseButtonUp(0))
        {
            Reset();
        }
        // Mobile Controls
        if (Input.touches.Length != 0)
        {
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                isDraging = true;
                startTouch = Input.touches[0].position;
            }
            else if (Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled)
            {
                Reset();
            }
        }
        // Distance
        CalculateDistance();
        // Check Swipe
        SwipeDirection();
    }

    //Detects the Direction
    void SwipeDirection ()
    {
        //Assign a Direction
        if (swipeDelta.magnitude > 50)
        {
            // Example: a delta of (-80, 30) has the larger x, and x is negative, so it is a left
            // swipe. Equal axes count as vertical.
            float x = swipeDelta.x;
            float y = swipeDelta.y;

            if (Mathf.Abs (x) > Mathf.Abs (y))
            {
                //Left or Right
                if (x < 0)
                {
                    swipeLeft = true;
                }
                else
                {
                    swipeRight = true;
                }
            }
            else
            {
                // down or up
                if (y < 0)
                {
                    swipeDown = true;
                }
                else
                {
                    swipeUp = true;
                }
            }
            // Ending the drag here stops the same gesture from firing again each frame.
            Reset();
        }
    }

    //Calculates distance
    void CalculateDistance ()
    {
        swipeDelta = Vector2.zero;
        if (isDraging)
        {
            // Touch takes priority over the mouse; a mouse drag counts only while the button is
            // held.
            if (Input.touches.Length != 0)
            {
                swipeDelta = Input.touches[0].position - startTouch;
            } 
            else if (Input.GetMouseButton(0))
            {
                swipeDelta = (Vector2)Input.mousePosition - startTouch;
            }
        }
    }

    void Reset ()
    {
        startTouch = swipeDelta = Vector2.zero;
        isDraging = false;
    }

    public Vector2 SwipeDelta { get { return swipeDelta; } }
    public bool SwipeUp { get { return swipeUp; } }
    public bool SwipeDown { get { return swipeDown; } }
    public bool SwipeLeft { get { return swipeLeft; } }
    public bool SwipeRight { get { return swipeRight; } }
}
