/*
 * Steps through options with next and previous buttons, showing the choice as an icon index and/or
 * title text and firing onChange on each update. The count comes from the text array when it has
 * entries, otherwise from the icon's maxIndex. index wraps around when isCircular is true and is
 * clamped otherwise.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SimpleSelector : MonoBehaviour {

	[SerializeField]
	private Text _title;
	public Text title
	{
		get{return _title;}
		set{ _title = value; }
	}

	[SerializeField]
	private string[] _textOptions;
    public string[] textOptions
    {
        get { return _textOptions; }
        set { _textOptions = value; }
    }

    [SerializeField]
    private ImageArray _icon;
    public ImageArray icon
    {
        get { return _icon; }
        set { _icon = value; }
    }

	[SerializeField]
	private int _optionsCount;
	public int optionsCount
	{
		get{
			// Text options override the icon count because they are checked last.
			if( icon != null )
				_optionsCount = _icon.maxIndex;
			
			if( textOptions != null && textOptions.Length > 0 )
				_optionsCount = _textOptions.Length;
			
			return _optionsCount;
		}
	}

	[SerializeField]
	private int _index = 0;
	public int index
	{
		get{return _index;}
		set{

			if( optionsCount > 0 )
			{
				if(isCircular)
					_index = ((value % optionsCount) + optionsCount) % optionsCount;
				else
					_index = Mathf.Clamp( value, 0, optionsCount-1);
			}
			else
				_index = 0;

			updateValue();

		}
	}

	public BaseUIButtonScript nextButton;
	public BaseUIButtonScript prevButton;

	public bool isCircular = true;

	public UnityEvent onChange;

	private void updateValue()
	{
		if( icon != null )
			icon.index = index;

		if( textOptions != null && textOptions.Length > 0 )
			title.text = textOptions[index];

		onChange.Invoke();
	}



	protected void Awake()
	{                                                                    
		// The buttons go through the index setter, so each click wraps or clamps, and then
		// refreshes the display and fires onChange.
		nextButton.onClickAction += (gObject) => {index++;};
		prevButton.onClickAction += (gObject) => {index--;};
	}



	protected void OnEnable()
	{
		updateValue();
	}



}
