/*
 * Sets the brightness of every LensFlare under this object from the main camera's distance. It can
 * also weaken them as the object's forward turns less away from the camera's forward. The flares
 * are gathered once at Start.
 */
using UnityEngine;

public class DimFlares : MonoBehaviour
{
    public bool compareCameraAngle = false;
    public float strength = 1.0f;
 
    float distance = 0;
    float distanceFactor = 0;
    LensFlare[] flares;
 
    void Start()
    {
        flares = GetComponentsInChildren<LensFlare>();
    }
 
    void Update()
    {
        // Clamping to 1..300 bounds the factor: at most 3.5 times strength at 1 unit, and about
        // 0.0117 times strength at 300.
        distance = Mathf.Clamp(Vector3.Distance(Camera.main.transform.position, transform.position), 1, 300);
        // Example: strength 1 at distance 7 gives distanceFactor 0.5.
        distanceFactor = 7.0f * strength/(2.0f * distance);

        float angleResult = 1;

        if (compareCameraAngle) {
            // Example: an angle of 180 gives 1, 150 gives 0.5, and 120 or less gives 0 after the
            // clamp below.
            angleResult = (Vector3.Angle(transform.forward, Camera.main.transform.forward) - 120)/60;
            if(angleResult < 0) {
                angleResult = 0;
            }
        } else {
            angleResult = 1;        
        }
        
        for (int c = 0; c < flares.Length;c++)
        {
            // Strength appears in the factor and again here, so brightness grows with its square.
            flares[c].brightness = strength * distanceFactor  * angleResult;
        }
    }
}
