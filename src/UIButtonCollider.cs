/*
 * A UI Graphic that, when mUpdate is called, can stretch its own rect over its parent with an
 * outward margin, either one margin for both axes or separate x and y margins; ExecuteInEditMode
 * lets it run in the editor too.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class UIButtonCollider : Graphic
{
    public bool showHandCursor;

    public enum OffsetType { None, Locked, Separate };
    public OffsetType offsetType = OffsetType.None;
    public float lockedOffset = 0;
    public float xOffset = 0;
    public float yOffset = 0;

    override protected void Start()
	{
	}
	
	/// <summary>
	/// Empty override skips the base class's material update.
	/// </summary>
	override protected void UpdateMaterial()
	{
    }
    public void mUpdate()
    {
        switch (offsetType)
        {
            case OffsetType.None:
                break;
            // Example: lockedOffset 10 gives offsets (-10,-10) and (10,10), so the rect is 20
            // units wider and taller than its parent; negative values shrink it.
            case OffsetType.Locked:
                rectTransform.anchorMin = new Vector2(0, 0);
                rectTransform.anchorMax = new Vector2(1, 1);
                rectTransform.offsetMin = new Vector2(-lockedOffset, -lockedOffset);
                rectTransform.offsetMax = new Vector2(lockedOffset, lockedOffset);
                break;
            case OffsetType.Separate:
                rectTransform.anchorMin = new Vector2(0, 0);
                rectTransform.anchorMax = new Vector2(1, 1);
                rectTransform.offsetMin = new Vector2(-xOffset, -yOffset);
                rectTransform.offsetMax = new Vector2(xOffset, yOffset);
                break;
        }
    }
}
