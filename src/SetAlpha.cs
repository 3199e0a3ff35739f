/*
 * Applies the configured alpha and uniform scale to this object in Awake, and again on each
 * OnEnable when onEnable is set, so both can run on first activation.
 */
using UnityEngine;

public class SetAlpha : MonoBehaviour
{              
    [Range(0f, 1f)]
    public float alpha = 0;
    [Range(0f, 1f)]
    public float scale = 0;
    public bool setScale = false;
    public bool setAlpha = true;
    public bool onEnable = true;



    // Use this for initialization
    void Awake() {
        // Awake runs even when this component is disabled; this skips the setup then.
        if (!enabled) {
            return;
        }
        if (setAlpha) {
            Utils.SetAlpha(gameObject, alpha);
        }
        if (setScale) {
            // A scale of 0.5 gives (0.5, 0.5, 0.5).
            transform.localScale = new Vector3(scale, scale, scale);
        }
    }

    void OnEnable() {
        if (onEnable) {
            if (setAlpha) {
                Utils.SetAlpha(gameObject, alpha);
            }
            if (setScale) {
                transform.localScale = new Vector3(scale, scale, scale);
            }
        }
    }
}
