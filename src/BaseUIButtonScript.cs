using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Base of the button scripts: a click runs OnClick, which hands this object to onClickAction.
/// </summary>
public class BaseUIButtonScript : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    public Action<GameObject> onClickAction;

    public void OnPointerClick(PointerEventData eventData)
    {
        OnClick();
    }

    protected virtual void OnClick()
    {
        if (onClickAction != null)
            onClickAction(gameObject);
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
    }
}
