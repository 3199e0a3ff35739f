/*
 * Orbits a camera around a target by dragging. A horizontal drag spins the target about Y, a
 * vertical drag moves the camera up or down within targetYLimit, and the camera keeps looking at
 * the target. While pressed, Update applies each frame's pointer delta and adds it to speeds that
 * decay by speedDamp every frame. After release it keeps spinning in the last drag direction at
 * defaultSpeed plus the leftover momentum, with a slow vertical drift.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class RotateCameraButton : BaseUIButtonScript, IBeginDragHandler, IDragHandler, IEndDragHandler {

	public Transform targetTransform;
	public Transform cameraTransform;

	public Vector2 sensitivity = new Vector2( 0.08f, 0.005f );

	public Vector2 targetYLimit;

	public float speedDefault = 0.1f;

	[UnityEngine.Range( 0, 1 )]
	public float speedDamp = 0.96f;
	public float speedMultiply = 0.03f;

	public Vector2 defaultSpeed = new Vector2(0.1f, 0.002f);

    [NonSerialized]
    internal bool isPressed;

    private Vector2 touchPosition;
	private Vector2 currentTouch;
	private float speedX;
	private float speedY;

	private float directionSpin = 1f;

    /// <summary>
    /// Advances by a fixed 0.01 per frame rather than by elapsed time, so the idle drift runs
    /// faster at higher frame rates.
    /// </summary>
    private float mTime = 0;

    void Start()
    {
        cameraTransform.LookAt(targetTransform.position);
    }

    public void OnBeginDrag( PointerEventData eventData )
    {
        isPressed = true;
        touchPosition = eventData.position;
    }

    public void OnDrag( PointerEventData eventData )
    {
        currentTouch = eventData.position;
    }

    public void OnEndDrag( PointerEventData eventData )
    {
        isPressed = false;
    }
	
	void Update()
    {
        mTime += 0.01f;

		speedX *= speedDamp;
		speedY *= speedDamp;


		if( isPressed )
		{
			move( sensitivity.x * (currentTouch.x - touchPosition.x), sensitivity.y * (currentTouch.y - touchPosition.y) );

			// Horizontal momentum is stored unsigned, and its direction is kept separately in
			// directionSpin; vertical momentum keeps its sign.
			speedX += Mathf.Abs( currentTouch.x - touchPosition.x );
			speedY += (currentTouch.y - touchPosition.y);

			// A delta of 0.1 or less keeps the previous spin direction, so tiny movements at the
			// end of a drag do not flip auto-rotation.
			if( Mathf.Abs( currentTouch.x - touchPosition.x ) > 0.1f )
				directionSpin = Mathf.Sign( currentTouch.x - touchPosition.x );

			// Re-basing on the latest touch makes the next frame apply only new movement, not the
			// total since the drag began.
			touchPosition = currentTouch;

		}
		else
		{
			// The vertical term multiplies two out-of-phase waves, so the idle camera bobs
			// irregularly around its height.
			move( (defaultSpeed.x + sensitivity.x * speedX * speedMultiply) * directionSpin, defaultSpeed.y*Mathf.Sin(mTime*0.4f)*Mathf.Cos(mTime*0.3f+1f) + sensitivity.y * speedY * speedMultiply );
		}
	}

	public void move( float dX, float dY )
	{
		Utils.shiftEulerY( targetTransform.transform, dX );
		Utils.shiftPositionY( cameraTransform.transform, -dY );

		// The camera is clamped after every shift, so momentum can push it to a limit but not past
		// it.
		cameraTransform.transform.localPosition = new Vector3( cameraTransform.transform.localPosition.x, Mathf.Clamp( cameraTransform.transform.localPosition.y, targetYLimit.x, targetYLimit.y ), cameraTransform.transform.localPosition.z );

		cameraTransform.LookAt( targetTransform.transform.position );
	}
}
