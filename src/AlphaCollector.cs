/*
 * Fades every color-bearing material under this object by one shared multiplier. Awake records
 * each material's starting color and alpha, keyed by the material instance. Setting alpha
 * multiplies each recorded alpha by the new value and writes it back, so repeated fades never
 * compound. The materials come from Renderer.materials, which hands out per-renderer copies, and
 * OnDestroy destroys those copies.
 */
using System.Collections.Generic;
using UnityEngine;

public class AlphaCollector : MonoBehaviour
{
	public bool cacheColor = true;

	private float _alpha = 1;

	readonly Dictionary<Material, Color> colorDictionary = new Dictionary<Material, Color>();
	readonly Dictionary<Material, float> alphaDictionary = new Dictionary<Material, float>();

	private void Awake()
	{
		var renderers = GetComponentsInChildren<Renderer>(true);
		foreach (var renderer in renderers) {
			foreach (var material in renderer.materials) {
				if (string.IsNullOrEmpty(getColorName(material))) continue;
			
				colorDictionary[material] = material.GetColor(getColorName(material));
				alphaDictionary[material] = material.GetColor(getColorName(material)).a;
			}
		}
	}

	public float alpha {
		get { return _alpha; }
		set {
			_alpha = value;
			foreach (var material in alphaDictionary.Keys) {
				setAlphaMaterial(material, alphaDictionary[material] * value);
			}
		}
	}

	private void setAlphaMaterial(Material material, float alphaValue)
	{
		// With cacheColor on, RGB comes from the Awake snapshot, so tint changes made elsewhere
		// afterwards are overwritten.
		Color color = cacheColor ? colorDictionary[material] : material.GetColor(getColorName(material));
		color.a = alphaValue;

		material.SetColor(getColorName(material),color);
	}

	private static string getColorName(Material material)
	{
		if (material.HasProperty("_Color")) return "_Color";
		if (material.HasProperty("_TintColor")) return "_TintColor";
		return string.Empty;
	}

	private void OnDestroy()
	{
		foreach(var material in alphaDictionary.Keys) {
			DestroyImmediate(material);
		}
	}
}
