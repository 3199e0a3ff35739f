/*
 * Switches pointer input on or off by enabling the EventSystem on its own object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventSystemCustomManager : CustomUnitySingletonPersistent<EventSystemCustomManager> {

	public void setTouchInput(bool value)
	{
		GetComponent<EventSystem>().enabled = value;
	}
}
