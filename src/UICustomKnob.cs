/*
 * Turns drag gestures into a rotation of knobObject around z and exposes it as a 0 to 1 value,
 * optionally mirrored by a filled circular image. Drag handlers record the touch position, and
 * each Update moves the stored angle toward the touch by the shortest angular step, clamping it
 * between 0 and one full turn, negative when clockwise.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UICustomKnob : BaseUIButtonScript, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	private const float MAX_ROTATION = 360f;
	
	public bool cwRotation = true;
	
	private bool isValueAlreadySet = false;
	/// <summary>
	/// The last value set, mapped again in Awake once the limits are known.
	/// </summary>
	private float mValue;
	
    public float value
    {
        get
        {
            // Clockwise, upLimit is -360, so zRotValue -90 gives (-90 - 0) / (-360 - 0) = 0.25.
            return (zRotValue - lowLimit) / (upLimit - lowLimit);
        }
        set
        {
            // Before Awake both limits are 0, so the value is remembered here and Awake maps it
            // again with real limits.
            isValueAlreadySet = true;
            mValue = value;
            zRotValue = lowLimit + (upLimit - lowLimit) * Mathf.Clamp01(value);
        }
    }
	[Range (0f, 1f)]
    public float startValue = 0;
    
    public Transform knobObject;
    public UnityEngine.UI.Image circularBar;

	private bool isPressed = false;
	private float angleDelta;
	private float zRotValue;
	private Vector2 currentTouch;
	private float lowLimit;
	private float upLimit;

    void Awake()
    {
        lowLimit = 0;
        upLimit = cwRotation ? -MAX_ROTATION : MAX_ROTATION;

        value = isValueAlreadySet ? mValue : startValue;

        if (circularBar != null)
        {
            circularBar.type = UnityEngine.UI.Image.Type.Filled;
            circularBar.fillClockwise = cwRotation;
        }
    }
	void Update()
	{
		if (isPressed)
		{
			// Adding the shortest signed difference lets zRotValue move smoothly as the touch
			// angle wraps around ±180.
			zRotValue += Utils.ShortAngleDifDeg(angleDelta + CurrentTouchAngle, zRotValue);

            if ((zRotValue < lowLimit && cwRotation == false) || (zRotValue > lowLimit && cwRotation == true))
			{
                // Re-basing angleDelta at a limit makes the target equal the knob's current angle,
                // so dragging past the limit builds up no offset.
                angleDelta = knobObject.eulerAngles.z - CurrentTouchAngle;
                zRotValue = lowLimit;
            }
            else if ((zRotValue > upLimit && cwRotation == false) || (zRotValue < upLimit && cwRotation == true))
            {
                angleDelta = knobObject.eulerAngles.z - CurrentTouchAngle;
                zRotValue = upLimit;
            }
        }

        knobObject.eulerAngles = new Vector3(knobObject.eulerAngles.x, knobObject.eulerAngles.y, zRotValue);
        if (circularBar != null)
            circularBar.fillAmount = value;
    }

	private float CurrentTouchAngle
	{
		get {
			return Mathf.Atan2(knobObject.position.y - currentTouch.y, knobObject.position.x - currentTouch.x) * Mathf.Rad2Deg;
		}
	}
	
	public void OnBeginDrag (PointerEventData eventData)
	{
		isPressed = true;
		currentTouch = eventData.position;
 		angleDelta = knobObject.eulerAngles.z - CurrentTouchAngle;
	}
	public void OnDrag (PointerEventData eventData)
	{
		currentTouch = eventData.position;
	}
	public void OnEndDrag (PointerEventData eventData)
	{
		isPressed = false;
	}
}
