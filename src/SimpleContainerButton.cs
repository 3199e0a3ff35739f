/*
 * A button that shows one of its item GameObjects at a time, chosen by activeItemIndex.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleContainerButton : BaseUIButtonScript {

	public Image icon;
	public Text title;
	public Text text1;

	private int _activeItemIndex = 0;
	public int activeItemIndex
	{
		get{return _activeItemIndex;}
		set{

			// Only the upper bound is clamped; a negative index matches no item, so every item is
			// hidden.
			_activeItemIndex = Mathf.Min(value, items.Length - 1);

			for (int i = 0; i < items.Length; i++) 
			{
				if( items[i] != null )
					items[i].SetActive(i == _activeItemIndex);
			}
		}
	}

	public GameObject[] items;

}
