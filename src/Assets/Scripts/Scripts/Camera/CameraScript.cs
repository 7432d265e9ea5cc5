/*
 * Drives a touch-controlled orthographic camera over a 150 by 100 area on the X-Z plane, and
 * letterboxes its viewport to a 1.5 aspect ratio. Each LateUpdate runs TouchUpdate unless a touch
 * was intercepted this frame, the game is inactive, or a menu is open. One finger pans so the
 * touched world point stays under the finger, and on release it leaves a fling velocity on the
 * rigidbody. Two fingers pinch-zoom between sizes 25 and 50. After every move, ConfineCamera
 * clamps the view into the area and a UI background camera is moved and scaled to match. Static
 * methods act through the single instance, and FocusOnPosition eases to a point at size 10.
 */
using UnityEngine;
using System.Collections;

public class CameraScript : MonoBehaviour {

    public enum DOMINANT_RATIO {
        WIDTH,
        HEIGHT
    }

    /// <summary>
    /// Largest orthographic size (half the view height). At 50 the view spans 150 in x and 100 in
    /// z, the whole confined area, so ConfineCamera pins the camera at (75, 50).
    /// </summary>
    public const float MAX_CAMERA_SIZE = 50f;

    /// <summary>
    /// Smallest size pinch zoom allows; FocusOnPosition goes below it, to 10.
    /// </summary>
    public const float MIN_CAMERA_SIZE = 25f;

    /// <summary>
    /// Assigned in Awake, so the last camera to wake is the one the static methods use.
    /// </summary>
    public static CameraScript instance = null;
    public static DOMINANT_RATIO dominantRatio;
    /// <summary>
    /// Letterbox margin on one side, as a screen fraction and in pixels; Awake writes only the pair
    /// for the cropped axis.
    /// </summary>
    public static float heightBezzel;
    public static float heightBezzelPixels;
    public static float widthBezzel;
    public static float widthBezzelPixels;

    /// <summary>
    /// Each focus takes a new focusNumber; a running focus coroutine quits when the number changes
    /// or focusing is cleared by ResetCamera.
    /// </summary>
    private static bool focusing = false;
    private static int focusNumber;
    private Vector2 lastFinger1Pos;
    private Vector2 currentFinger1Pos;
    private Vector2 lastFinger2Pos;
    private Vector2 currentFinger2Pos;
    private Vector2 worldAnchor;
    private Vector2 lastPosition;
    /// <summary>
    /// Finger spacing when the second finger touched down; a pinch that closes by this whole
    /// distance changes the size by 50.
    /// </summary>
    private float baseFingerDifference;
    private float deltaZoom;
    /// <summary>
    /// Time.time of the last InterceptTouch; LateUpdate skips touch handling while it equals the
    /// current time.
    /// </summary>
    private float interceptTouchTime = 0;
    private bool singleFinger = false;
    private bool doubleFinger = false;
    public Camera uiBackgroundCamera;
    private float backgroundCameraBaseSize;
    /// <summary>
    /// Pan displacement (x, z) and frame time, each summed with a 0.8 per-frame decay; their ratio
    /// is a smoothed velocity used as the fling on release.
    /// </summary>
    private Vector2 sampleAcceleration;
    private float sampleTime;

    private void Awake() {

        // Singleton
        instance = this;

        // Maintain aspect in different iDevices
        float currRatio = Screen.width / (float)Screen.height;

        // Example: at 1920x1080 the ratio is 1.778, so hSize = 0.844 and widthBezzel = 0.078,
        // giving side bars. At 4:3 the ratio is 1.333, vSize = 0.889 and heightBezzel = 0.056,
        // giving top and bottom bars. At exactly 1.5 the rect and dominantRatio are left
        // untouched.
        if (currRatio > 1.5f) {
            float hSize = 1.5f / currRatio;
            widthBezzel = (1f - hSize)*0.5f;
            widthBezzelPixels = widthBezzel * Screen.width;
            camera.rect = new Rect(widthBezzel, 0f, hSize, 1f);
            dominantRatio = DOMINANT_RATIO.HEIGHT;
        } else if (currRatio < 1.5f) {
            float vSize = currRatio / 1.5f;
            heightBezzel = (1f - vSize)*0.5f;
            heightBezzelPixels = heightBezzel * Screen.height;
            camera.rect = new Rect(0f, heightBezzel, 1f, vSize);
            dominantRatio = DOMINANT_RATIO.WIDTH;
        }

        // uiBackgroundCamera and its base size are only set after one fixed update, not during
        // Awake.
        StartCoroutine( DelayedFetchUIBackgroundCamera() );
    }

    private IEnumerator DelayedFetchUIBackgroundCamera() {
        yield return new WaitForFixedUpdate();

        // The base size recorded here is the background size that corresponds to MAX_CAMERA_SIZE.
        uiBackgroundCamera = GameObject.Find("UICamera 1").camera;
        backgroundCameraBaseSize = uiBackgroundCamera.orthographicSize;
    }

    /// <summary>
    /// Lets other code claim this frame's touch: LateUpdate skips the frame, and any fling velocity
    /// is stopped.
    /// </summary>
    public static void InterceptTouch() {
        if (instance != null) {
            instance.interceptTouchTime = Time.time;
            instance.rigidbody.velocity = Vector3.zero;
        }
    }

    private void LateUpdate() {

        if (interceptTouchTime == Time.time || !GameTracker.GetGameIsActive() || GameMenuUI.IsInMenu()) {
            return;
        }

        TouchUpdate();
    }

    private void TouchUpdate() {

        // Fling on release: smoothed displacement over smoothed time. Example: a steady 0.5 units
        // per frame at 1/60 s converges to sums of 2.5 and 0.0833, giving 30 units/s.
        if (singleFinger) { // Sets single finger moving flag to false if the finger has stopped touching
            if (Input.touchCount == 0 || Input.touches[0].phase == TouchPhase.Ended) {
                singleFinger = false;

                rigidbody.velocity = new Vector3(sampleAcceleration.x, 0f, sampleAcceleration.y) * (1f / sampleTime);
            }
        }

        // When one finger of a pinch lifts, the remaining finger starts a fresh pan anchored where
        // it is, so the camera does not jump.
        if (doubleFinger) {
            if (Input.touchCount < 2) {
                doubleFinger = false;
                if (Input.touchCount == 1) {
                    worldAnchor = TouchManager.GetTouchPositionConvertedToWorldSpace();
                    singleFinger = true;
                    sampleAcceleration = Vector3.zero;
                    sampleTime = 0f;
                    rigidbody.velocity = Vector3.zero;
                }
            }
        }

        if (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Began) {
            worldAnchor = TouchManager.GetTouchPositionConvertedToWorldSpace();
            singleFinger = true;
            sampleAcceleration = Vector3.zero;
            sampleTime = 0f;
            rigidbody.velocity = Vector3.zero;
        }

        // A second finger switches from panning to zooming and records the starting spacing for
        // the zoom scale.
        if (Input.touchCount == 2 && Input.touches[1].phase == TouchPhase.Began) {
            singleFinger = false;
            doubleFinger = true;
            sampleAcceleration = Vector3.zero;
            sampleTime = 0f;
            rigidbody.velocity = Vector3.zero;

            lastFinger1Pos = Input.touches[0].position;
            lastFinger2Pos = Input.touches[1].position;
            baseFingerDifference = Vector2.Distance(lastFinger1Pos, lastFinger2Pos);
        }

        // The camera moves by the anchor minus the finger's current world point, which keeps the
        // anchored point under the finger.
        if (singleFinger) { // Pan camera position
            Vector3 newWorldAnchor = TouchManager.GetTouchPositionConvertedToWorldSpace();

            lastPosition = new Vector2(transform.position.x, transform.position.z);
            transform.position += new Vector3(worldAnchor.x - newWorldAnchor.x, 0f, worldAnchor.y - newWorldAnchor.y);

            // If the view was clamped, the anchor is reset to the finger's current world position.
            if (ConfineCamera()) {
                worldAnchor = TouchManager.GetTouchPositionConvertedToWorldSpace();
            }
            PositionBackgroundCamera();

            // sampleAcceleration.y carries the z displacement.
            sampleAcceleration = sampleAcceleration * 0.8f + (new Vector2(transform.position.x, transform.position.z) - lastPosition);
            sampleTime = sampleTime * 0.8f + Time.deltaTime;
        }

        if (doubleFinger) { // Zoom camera in or out according to touches count
            float fingerDifference = Vector2.Distance(lastFinger1Pos, lastFinger2Pos);
            float currFingerDifference = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
            // Example: base spacing 400 px and fingers going from 400 to 360 apart gives 40 * 50 /
            // 400 = +5, so the size grows (zoom out); spreading the fingers gives a negative value
            // (zoom in).
            deltaZoom = (fingerDifference - currFingerDifference) * MAX_CAMERA_SIZE / baseFingerDifference;
            
            // Limits the step so the size stays within [25, 50].
            if (deltaZoom + camera.orthographicSize > MAX_CAMERA_SIZE) {
                deltaZoom = MAX_CAMERA_SIZE - camera.orthographicSize;
            } else if (deltaZoom + camera.orthographicSize < MIN_CAMERA_SIZE) {
                deltaZoom = MIN_CAMERA_SIZE - camera.orthographicSize;
            }

            camera.orthographicSize += deltaZoom;
            ZoomBackgroundCamera();
            ConfineCamera();
            PositionBackgroundCamera();

            lastFinger1Pos = Input.touches[0].position;
            lastFinger2Pos = Input.touches[1].position;
        }

        // While a fling carries the camera, keep it confined and keep the background in sync;
        // ConfineCamera zeroes the velocity on any clamped axis.
        if (rigidbody.velocity.sqrMagnitude > 0f) {
            ConfineCamera();
            PositionBackgroundCamera();
        }
    }

    /// <summary>
    /// Returns true if either axis was clamped. The half-width is size * 1.5 and the half-height is
    /// size. Example: at size 30, x is kept in [45, 105] and z in [30, 70].
    /// </summary>
    private bool ConfineCamera() {
        bool ret = false;

        if (transform.position.x - camera.orthographicSize * 1.5f < 0f || transform.position.x + camera.orthographicSize * 1.5f > 150f) {
            rigidbody.velocity = new Vector3(0f, 0f, rigidbody.velocity.z);
            transform.position = new Vector3(Mathf.Clamp(transform.position.x, camera.orthographicSize * 1.5f, 150f - camera.orthographicSize * 1.5f),
                                             transform.position.y,
                                             transform.position.z);
            ret = true;
        }

        // This branch zeroes the velocity's y as well as z, and keeps x.
        if (transform.position.z - camera.orthographicSize < 0 || transform.position.z + camera.orthographicSize > 100f) {
            rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0f, 0f);
            transform.position = new Vector3(transform.position.x,
                                             transform.position.y,
                                             Mathf.Clamp(transform.position.z, camera.orthographicSize, 100f - camera.orthographicSize));
            ret = true;
        }

        return ret;
    }

    private void PositionBackgroundCamera() {
        // Because ZoomBackgroundCamera keeps the background size at size / 50 * base, this is a
        // fixed scale of base / 50: x maps to x, and the distance from the top edge (100 - z) maps
        // to negative y.
        uiBackgroundCamera.transform.position = new Vector3(transform.position.x/camera.orthographicSize*uiBackgroundCamera.orthographicSize, 
                                                            (100f - transform.position.z)/camera.orthographicSize*-uiBackgroundCamera.orthographicSize, 
                                                            uiBackgroundCamera.transform.position.z);
    }

    private void ZoomBackgroundCamera() {
        // Example: at size 50 the background uses its base size; at 25 it uses half of it.
        uiBackgroundCamera.orthographicSize = (camera.orthographicSize/MAX_CAMERA_SIZE)*backgroundCameraBaseSize;
    }


    // Static methods

    public static void ResetCameraZoom() {
        // At size 50 the confine step forces the camera to the area centre (75, 50).
        instance.camera.orthographicSize = MAX_CAMERA_SIZE;
        instance.ConfineCamera();
        instance.ZoomBackgroundCamera();
        instance.PositionBackgroundCamera();
    }

    /// <summary>
    /// World x and z of the view's lower-left corner; at (75, 50) with size 50 this is (0, 0).
    /// </summary>
    public static Vector2 GetCameraDisposition() {
        return new Vector2(instance.transform.position.x - instance.camera.orthographicSize*1.5f, instance.transform.position.z - instance.camera.orthographicSize);
    }

    /// <summary>
    /// 1 fully zoomed out, 0.5 at the pinch minimum, 0.2 at the end of a focus.
    /// </summary>
    public static float GetCameraZoomRatio() {
        return instance.camera.orthographicSize / MAX_CAMERA_SIZE;
    }

    public static void FocusOnPosition(Vector2 focusPosition) {
        if (instance != null) {
            // focusPosition.x maps to world x and focusPosition.y to world z.
            instance.StartCoroutine(instance.InternalFocusOnPosition(focusPosition));
        }
    }

    public static void ResetCamera() {
        if (instance != null) {
            // Position (75, 50) at size 50 is the only position ConfineCamera allows at that size.
            // Clearing focusing stops a running focus at its next check.
            instance.transform.position = new Vector3(75f, 10f, MAX_CAMERA_SIZE);
            instance.camera.orthographicSize = MAX_CAMERA_SIZE;
            instance.ZoomBackgroundCamera();
            instance.PositionBackgroundCamera();
            focusing = false;
        }
    }

    // the latest focus stops the ones before it
    private IEnumerator InternalFocusOnPosition(Vector2 focusPosition) {
        focusing = true;
        // Taking a new number makes any older focus coroutine fail its check after its next wait
        // and stop, so only the latest one moves the camera.
        int myFocusNumber = ++focusNumber;

        Vector3 basePosition = transform.position;
        Vector3 targetPosition = new Vector3(focusPosition.x, transform.position.y, focusPosition.y);
        float baseSize = camera.orthographicSize;

        float duration = 1f;
        float curTime = 0f;
        float pos;

        // Over one second of fixed steps, position and size go from their start values to the
        // target and size 10, with an eased fraction; the camera is not confined during this.
        while (curTime < duration) {
            pos = Easing.Exponential.easeOut(curTime / duration);

            transform.position = Vector3.Lerp(basePosition, targetPosition, pos);
            camera.orthographicSize = Mathf.Lerp(baseSize, 10f, pos);
            ZoomBackgroundCamera();
            PositionBackgroundCamera();

            yield return new WaitForFixedUpdate();
            // The check comes right after the wait, so a cancelled focus stops before writing
            // another step.
            if (!focusing || myFocusNumber != focusNumber) {
                yield break;
            }

            // Advances by the fixed timestep to match WaitForFixedUpdate.
            curTime += Time.fixedDeltaTime;
        }

        // Snaps to the exact end values, since the loop stops before the fraction reaches 1.
        transform.position = targetPosition;
        camera.orthographicSize = 10f;
        ZoomBackgroundCamera();
        PositionBackgroundCamera();

        focusing = false;
    }
}
