/*
 * Turns left mouse and touch input inside a screen rect into a held state and a one-frame release
 * signal that other scripts poll. Each Update refreshes the mouse and touch flags first, then
 * advances pressed and justReleased, and scales the object by 1.2 while pressed. Flags are cleared
 * on Start and on re-enable, so a re-shown button starts unpressed.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour {

    public Rect rect;   // normalized rect from (0, 0) to (1, 1), with (0, 0) at bottom left
                        // and (1, 1) at upper.

    // Mouse flags
    private bool mouse;
    private bool mouseDown;
    private bool mouseUp;

    // Touch flags
    private bool touch;
    private bool touchDown;
    private bool touchUp;

    private bool pressed;       // pressed flag
    private bool justReleased;  // released flag

    public KeyCode keyCode;

    private Vector3 scale1 = Vector3.one;
    private Vector3 scale2 = Vector3.one * 1.2f;

	void Start () {
        ClearFlags();
	}

    void OnEnable() {
       ClearFlags();
    }

    private void ClearFlags() {
        // clear flags
        pressed = false;
        justReleased = false;
    }


	void Update () {
        UpdateMouse();
        UpdateTouch();

        // justReleased lives one frame: it is cleared before this frame's transition is decided.
        justReleased = false;
        if (pressed) {
            // Release happens once neither input holds the button. It counts as a click only if
            // the up event was inside the rect, so dragging off the button cancels it.
            if (!mouse && !touch) {
                pressed = false;
                if (mouseUp || touchUp) {
                    justReleased = true;
                }
            }
        }
        else {
            // A press must begin inside the rect; sliding onto it while already held does not
            // press it.
            if (mouseDown || touchDown) {
                pressed = true;
                
            }
        }

        if (pressed) {
            transform.localScale = scale2;
        }
        else {
            transform.localScale = scale1;
        }
	}

    // check if v in rect
    bool RectContains(Vector3 v) {
        Vector3 p = Camera.main.ScreenToViewportPoint(v);
        return rect.Contains(p);
    }

    // update button from mouse
    void UpdateMouse() {
        // Outside the rect all mouse flags are false, so an off-button release is ignored.
        if (RectContains(Input.mousePosition)) {
            mouse = Input.GetMouseButton(0);
            mouseDown = Input.GetMouseButtonDown(0);
            mouseUp = Input.GetMouseButtonUp(0);
        }
        else {
            mouse = false;
            mouseDown = false;
            mouseUp = false;
        }
    }

    // update button from touch
    void UpdateTouch() {
        touch = false;
        touchDown = false;
        touchUp = false;

        foreach (Touch t in Input.touches) {
            if (!RectContains(t.position)) continue;
        
            if (t.phase == TouchPhase.Began) {
                touch = true;
                touchDown = true;
            }
            else if (t.phase == TouchPhase.Moved || t.phase == TouchPhase.Stationary) {
                touch = true;
            }
            else if (t.phase == TouchPhase.Ended) {
                touchUp = true;
            }
        }
    }

    // is button pressed
    public bool IsPressed() {
        if (!gameObject.activeInHierarchy) return false;
        return pressed;
    }

    // has button just been released
    public bool IsJustReleased() {
        // The key check ignores whether the object is active.
        return (gameObject.activeInHierarchy && justReleased) || Input.GetKeyDown(keyCode);  // keyboard hack for testing
    }
}
