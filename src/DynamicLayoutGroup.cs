using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Layout Group the arranges elements it's children horizontally or vertically, based on Screen orientation.
/// </summary>
[AddComponentMenu("Layout/Dynamic Layout Group", 150)]
public class DynamicLayoutGroup : HorizontalOrVerticalLayoutGroup
{
	/// <summary>
	/// Should this layout be vertical when device orientation is LANDSCAPE_LEFT? 
	/// </summary>
	[SerializeField]
	public ScreenOrientation verticalWhen = ScreenOrientation.Portrait;

	/// <summary>
	/// Spaces between cells, based on Screen orientation.
	/// </summary>
	[SerializeField]
	public Vector2 dynamicSpacing = new Vector2(0, 0);

    /// <summary>
    /// Is this layout vertical ot not.
    /// </summary>
	public bool IsVertical
	{
		get { return GetIsVertical(); }
	}

	/// <summary>
	/// Gets whether this layout is vertical or not.
    /// Return the correct spacings based on screen orientation.
	/// </summary>
	/// <returns><c>true</c>, if is vertical, <c>false</c> otherwise.</returns>
	private bool GetIsVertical()
	{
		// This getter also sets spacing from dynamicSpacing, and every layout pass depends on that
		// side effect.
		bool value;
        
		// Equal width and height counts as portrait.
		if (Screen.width > Screen.height) {
			// In landscape the layout is vertical only when verticalWhen is LandscapeLeft.
			value = (verticalWhen == ScreenOrientation.LandscapeLeft);
			spacing = dynamicSpacing.x;
		} else {
			// In portrait it is vertical only when verticalWhen is Portrait; any other value keeps
			// it horizontal.
			value = (verticalWhen == ScreenOrientation.Portrait);
			spacing = dynamicSpacing.y;
		}
        
		return value;
	}
    
	public override void CalculateLayoutInputHorizontal()
	{
		// The base class gathers child elements here, so it has to run before the axis
		// calculation.
		base.CalculateLayoutInputHorizontal();
		CalcAlongAxis(0, IsVertical);
	}
    
	public override void CalculateLayoutInputVertical()
	{
		CalcAlongAxis(1, IsVertical);
	}
    
	public override void SetLayoutHorizontal()
	{
		SetChildrenAlongAxis(0, IsVertical);
	}
    
	public override void SetLayoutVertical()
	{
		SetChildrenAlongAxis(1, IsVertical);
	}
}
