/*
 * Turns a car model about its up axis by horizontal drag; after release it keeps turning at
 * speedDefault plus drag momentum that shrinks by speedDamp each frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RotateCarButton : BaseUIButtonScript, IBeginDragHandler, IDragHandler, IEndDragHandler {

	public Transform carTransform;

	public float sensitivity = 0.1f;


	public float speedDefault = 0.6f;

	[UnityEngine.Range( 0, 1 )]
	public float speedDamp = 0.96f;
	public float speedMultiply = 0.03f;

    private bool isPressed;
	private Vector2 currentTouch;
	private Vector2 touchPosition;
	private float speed;

	void Start()
	{
	}



	void Update()
	{
		speed *= speedDamp;

		if( isPressed )
		{
			carTransform.Rotate( Vector3.up, -sensitivity * (currentTouch.x - touchPosition.x) );
			// Momentum is signed, so after release the car carries on in the drag direction; for
			// example, speed 100 with multiplier 0.03 adds 3 degrees to the 0.6 default on that
			// frame.
			speed += (currentTouch.x - touchPosition.x);
			touchPosition = currentTouch;
		}
		else
		{
			carTransform.Rotate( Vector3.up, -speedDefault - speed * speedMultiply );
		}
	}

    public void OnBeginDrag( PointerEventData eventData )
    {
        isPressed = true;
        // Both points start at the press position, so the first Update rotates by zero.
        currentTouch = touchPosition = eventData.position;
    }

    public void OnDrag( PointerEventData eventData )
    {
        currentTouch = eventData.position;
    }

    public void OnEndDrag( PointerEventData eventData )
    {
        isPressed = false;
    }
}
