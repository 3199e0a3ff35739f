/*
 * Keeps an orthographic camera's framing fixed as the screen size changes. It is applied on enable
 * and again whenever Update sees a new width or height. Landscape and portrait each have their own
 * rotation, offset and minimum size. Offsets and minimums are linear in a scale factor taken from
 * the screen size, and the final orthographic size is the larger of a width-fitting size and that
 * minimum.
 */
using UnityEngine;

[RequireComponent (typeof (Camera))]
[ExecuteInEditMode]
public class CameraResize : MonoBehaviour {
    private const float kLogBase = 2;
    private int cacheWidth;
    private int cacheHeight;

    public Vector2 positionLandscape = new Vector2(0, 0);
    public Vector2 positionPortrait = new Vector2(0, 0);

    public Vector2 minSizeLandscape = new Vector2(0, 0);
    public Vector2 minSizePortrait = new Vector2(0, 0);

    public Vector2 targetWidth = new Vector2(10, 20);
    public Vector3 landscapeEuler = new Vector3(0, 0, 0);
    public Vector3 portraitEuler = new Vector3(0, 0, 90);

    void OnEnable() {
        cacheWidth = Screen.width;
        cacheHeight = Screen.height;

        resize();
    }

    public void resize() {
        Vector2 size = new Vector2(Screen.width, Screen.height);
        Vector2 refSize = new Vector2(1024f, 600f);

        float factor = 0.5f;
        
        // Log base 2 of each screen side against a 1024x600 reference. The average of the two
        // logs, raised back to a power of 2, is the geometric mean of the two ratios.
        float logWidth = Mathf.Log(size.x / refSize.x, kLogBase);
        float logHeight = Mathf.Log(size.y / refSize.y, kLogBase);
        float logWeightedAverage = Mathf.Lerp(logWidth, logHeight, factor);
        // Example: at 1024x600 both logs are 0, so the mean is 1 and scaleFactor is 1/600.
        float scaleFactor = Mathf.Pow(kLogBase, logWeightedAverage) / Screen.height;
        float fitSize, minSize;

        // Half the height-to-width ratio, so that multiplying it by a width gives the orthographic
        // half-height that shows exactly that width.
        float aspect = (float)Screen.height / Screen.width * 0.5f;


        // A zero width or height makes the logs infinite and the result NaN, and then the camera
        // is left unchanged.
        if(!float.IsNaN(scaleFactor)) {
            if(Screen.width > Screen.height) {
                transform.eulerAngles = landscapeEuler;

                // Example: with targetWidth.x 10 at 1024x600, aspect is about 0.293 and fitSize is
                // about 2.93, so exactly 10 units fit across.
                fitSize = targetWidth.x * aspect;
                minSize = minSizeLandscape.x * scaleFactor + minSizeLandscape.y;

                Utils.setLocalPositionY(transform, positionLandscape.x * scaleFactor + positionLandscape.y);
                Utils.setLocalPositionX(transform, 0);
            } else {
                transform.eulerAngles = portraitEuler;

                fitSize = targetWidth.y * aspect;
                minSize = minSizePortrait.x * scaleFactor + minSizePortrait.y;

                Utils.setLocalPositionX(transform, positionPortrait.x * scaleFactor + positionPortrait.y);
                Utils.setLocalPositionY(transform, 0);
            }

            // Whichever is larger wins, so narrow screens widen the view while the configured
            // minimum still bounds the visible height.
            GetComponent<Camera>().orthographicSize = Mathf.Max(fitSize, minSize);   
        }
    }

    void Update() {
        // Polls the screen size each frame because nothing else here reacts to a resize.
        if(cacheWidth != Screen.width || cacheHeight != Screen.height) {
            cacheWidth = Screen.width;
            cacheHeight = Screen.height;

            resize();
        }
    }
}
