/*
 * Keeps the camera viewport at a 1280:720 aspect, adding bars whenever the screen aspect changes.
 */
using UnityEngine;

public class CameraAspect : MonoBehaviour {

    float windowAspect;
    float targetAspect = 1280.0f / 720.0f;

    void Start() {
        windowAspect = WndAspect();
        UpdateCamRect();
    }

    void Update() {
        float a = WndAspect();
        if (a != windowAspect) {
            windowAspect = a;
            UpdateCamRect();
        }
    }

    // Aspect window
    float WndAspect() {
        return (float)Screen.width / Screen.height;
    }

    void UpdateCamRect() {
        float scaleheight = windowAspect / targetAspect;

        Rect r = camera.rect;
        // Example: 4:3 gives 1.333 / 1.778 = 0.75, so the view is full width, 75% height, offset
        // 0.125 from the bottom.
        if (scaleheight < 1.0f) {  // add letterbox
            r.width = 1.0f;
            r.height = scaleheight;
            r.x = 0f;
            r.y = (1.0f - scaleheight) / 2.0f;
        } else {  // add pillarbox
            // Example: 2:1 gives scaleheight 1.125, so width is about 0.889, centred at x about
            // 0.056.
            float scalewidth = 1.0f / scaleheight;

            r.width = scalewidth;
            r.height = 1f;
            r.x = (1.0f - scalewidth) / 2.0f;
            r.y = 0;
        }
        camera.rect = r;
    }
}
