/*
 * Drives an Image's fillAmount from a value clamped to 0..1, and only the setter pushes it to the
 * Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class FillBar : MonoBehaviour {
    public Image target;

    [Range(0, 1.0f)]
    [SerializeField]
    private float _value;

    public float value {
        get { return _value; }
        set {
            _value = Mathf.Clamp01(value);
            target.fillAmount = _value;
        }
    }

}
