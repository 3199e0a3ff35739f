/*
 * Turns a UI steering wheel as the pointer is dragged around its centre and exposes the turn as
 * value. Update follows the pointer angle by the shortest angular step and clamps the accumulated
 * angle to ±180 degrees. After release the angle decays toward zero by dampSpeed each frame.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class SteeringWheelScript : BaseUIButtonScript , IBeginDragHandler, IDragHandler, IEndDragHandler {

	private const float MAX_ROTATION = 180;

	[NonSerialized]
	internal bool isPressed;

	private float angleDelta;
	private float zRotValue;

	public float value 
	{
		get{
			// The result runs from -1 to 1 while held; for example, a wheel at 90 degrees reports
			// -0.5. It reads 0 as soon as the wheel is released, even while the wheel is still
			// springing back.
			return isPressed ? -zRotValue/MAX_ROTATION : 0;
		}
	}

	public float dampSpeed = 0.88f;

    private Vector2 currentTouch;

    void Start()
    {

    }

	void OnEnable()
	{
		isPressed = false;
	}

	void OnDisable()
	{
		isPressed = false;
	}

    void Update()
    {
		if (isPressed) 
		{
			// Adding the shortest difference, instead of assigning the raw angle, keeps the value
			// continuous where atan2 jumps between -180 and 180.
			zRotValue += Utils.ShortAngleDifDeg( angleDelta + CurrentTouchAngle, zRotValue );

			if (zRotValue < -MAX_ROTATION) {
				// At a stop, the touch offset is re-anchored to the wheel's current angle, so
				// dragging past the limit does not build up a hidden offset.
				angleDelta = transform.eulerAngles.z - CurrentTouchAngle;
				zRotValue = -MAX_ROTATION;
			} else if (zRotValue > MAX_ROTATION) {
				angleDelta = transform.eulerAngles.z - CurrentTouchAngle;
				zRotValue = MAX_ROTATION;
			}
		} 
		else 
		{
			zRotValue *= dampSpeed;
		}

		// Under a parent mirrored by a negative x scale, the displayed angle is inverted (360 -
		// angle).
		Utils.setEulerZ( transform, transform.parent.lossyScale.x < 0 ? 360f - zRotValue : zRotValue );
    }


    /// <summary>
    /// The angle from the touch point to the wheel centre, in degrees.
    /// </summary>
    private float CurrentTouchAngle { get { return Mathf.Rad2Deg * Mathf.Atan2(transform.position.y - currentTouch.y, transform.position.x - currentTouch.x); } }

    public void OnBeginDrag(PointerEventData eventData)
    {
		isPressed = true;
        currentTouch = eventData.position;
        // Storing the gap between wheel angle and pointer angle keeps the wheel from jumping to
        // the grab point.
        angleDelta = zRotValue - CurrentTouchAngle;
    }

    public void OnDrag(PointerEventData eventData)
    {
        currentTouch = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
		isPressed = false;
    }

}
