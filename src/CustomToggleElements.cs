/*
 * Switches two sets of objects between visible and hidden: activeObjects follow value, and
 * disabledObjects show its opposite. The value starts from startValue, or from a sibling Toggle's
 * state if there is one. Later Toggle changes keep it in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomToggleElements : MonoBehaviour
{
    public bool startValue = true;
    public GameObject[] activeObjects;
    public GameObject[] disabledObjects;

    /// <summary>
    /// Set by the value setter, so a value assigned by another script before Awake is not
    /// overwritten by startValue.
    /// </summary>
    private bool isValueAlreadySet = false;
    
    private Toggle toggle;
    
    private bool _value = false;
    
    private void Awake()
    {
        if(! isValueAlreadySet) {
            value = startValue;
        }

        toggle = GetComponent<Toggle>();
        if(toggle != null) {
            toggle.onValueChanged.AddListener(onValueChanged);
            // A Toggle on the same object wins over startValue, even though startValue may already
            // have been applied.
            value = toggle.isOn;
        }
    }
    
    private void onValueChanged(bool newValue)
    {
        value = toggle.isOn;
    }
    
    public bool value {
        get {
            return _value;
        }
        set {
            // Each assignment re-applies visibility to every listed object, even when the value is
            // unchanged.
            isValueAlreadySet = true;
            _value = value;

            foreach (GameObject gObject in activeObjects)
            {
                Utils.setVisibleTween(gObject, _value);
            } 
            
            foreach (GameObject gObject in disabledObjects)
            {
                Utils.setVisibleTween(gObject, !_value);
            }
        }
    }
}
