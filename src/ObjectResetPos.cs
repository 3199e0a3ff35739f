/*
 * Puts the object back at the local position and rotation captured in Awake each time it is
 * enabled, and stops any attached Rigidbody.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectResetPos : MonoBehaviour {

	private Vector3 originalPosition;
    private Quaternion originalRotation;

    private void Awake()
    {
		// Awake runs before the first OnEnable, so reset always has a stored pose to return to.
		originalPosition = transform.localPosition;
        originalRotation = transform.localRotation;
    }

    void OnEnable() {
        reset();
    }

    public void reset() {

		transform.localPosition = originalPosition;
        transform.localRotation = originalRotation;

        // Zeroing both velocities keeps physics from carrying the object away from the restored
        // pose.
        if (this.GetComponent<Rigidbody>()) {
			this.GetComponent<Rigidbody>().velocity = Vector3.zero;
			this.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		}

    }

}
