/*
 * Fills its own object with a set number of copies of a template element, in edit mode as well as
 * play mode; the number property calls refresh whenever it changes. If the template is already a
 * child of this object it becomes element00 and is never destroyed; otherwise it is treated as a
 * prefab and every entry, element00 included, is a clone. Inside a ScrollRect, play-mode refreshes
 * also snap the content back to its start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class UIDynamicTable : MonoBehaviour
{
    private const string NAME_PREFIX = "element";

    public GameObject element;
	public int number { get { return _number; } set { if (value != _number) { _number = value; refresh(); } } }
    [SerializeField]
    private int _number = 1;

    public bool refreshOnAwake = false;

    [HideInInspector]
    public List<GameObject> elementsList = new List<GameObject>();

    private LayoutGroup layoutGroup;

    private bool isPrefab = false;
    private GameObject firstElement;

    void Awake()
    {
        if (refreshOnAwake)
            refresh();
    }

    /// <summary>
    /// Example with a child template and number 3: element00 is the template, element01 and
    /// element02 are clones; setting number to 1 destroys both clones and trims the list to one
    /// entry.
    /// </summary>
    public void refresh()
    {
        layoutGroup = layoutGroup != null ? layoutGroup : GetComponent<LayoutGroup>();

        if (element == null || number == 0)
        {
            if (elementsList.Count > 0)
            {
                // Index 0 is skipped when it is the in-scene template, so the template survives.
                for (int i = isPrefab ? 0 : 1; i < elementsList.Count; i++)
                {
                    DestroyImmediate(elementsList[i]);
                }
                elementsList = new List<GameObject>();
            }
            
            firstElement = null;
            return;
        }

        // A different template discards every existing clone and rebuilds the list from scratch.
        if (firstElement != element)
        {
            firstElement = element;
            for (int i = isPrefab ? 0 : 1; i < elementsList.Count; i++)
            {
                DestroyImmediate(elementsList[i]);
            }
            elementsList = new List<GameObject>();

            isPrefab = false;
            if (element.transform.parent != transform)
            {
                isPrefab = true;
                GameObject newElement = Utils.AddChild(gameObject, element);
                newElement.name = NAME_PREFIX + "00";
                elementsList.Add(newElement);
            }
            else
            {
                element.name = NAME_PREFIX + "00";
                elementsList.Add(element);
            }
        }

        if (elementsList.Count < number)
        {
            for (int i = elementsList.Count; i < number; i++)
            {
                GameObject newElement = Utils.AddChild(gameObject, element);
                // "00" keeps names two digits wide below 100, e.g. element07.
                newElement.name = NAME_PREFIX + i.ToString("00");
                elementsList.Add(newElement);
            }
        }
        else if (elementsList.Count > number)
        {
            for (int i = number; i < elementsList.Count; i++)
            {
                DestroyImmediate(elementsList[i]);
            }
            elementsList.RemoveRange(number, elementsList.Count - number);
        }

        if (Application.isPlaying)
        {
            moveAtBeginning();
        }
    }

    public void moveAtBeginning()
    {
        if (GetComponentInParent<ScrollRect>() != null)
        {
            // Layout is forced first so sizeDelta reflects the new element count.
            Canvas.ForceUpdateCanvases();
            if (GetComponent<HorizontalLayoutGroup>() != null)
            {
                // With centred pivots this puts the content's left edge on its parent's: width
                // 1000 in a 400-wide parent gives x = 300.
                Utils.setLocalPositionX((RectTransform)transform, (((RectTransform)transform).sizeDelta.x - ((RectTransform)transform.parent).sizeDelta.x) / 2);
            }
            if (GetComponent<VerticalLayoutGroup>() != null)
            {
                // Same for the vertical case with top edges: height 1000 in a 400-high parent
                // gives y = -300.
                Utils.setLocalPositionY((RectTransform)transform, (-((RectTransform)transform).sizeDelta.y + ((RectTransform)transform.parent).sizeDelta.y) / 2);
            }
        }
    }
}
