/*
 * Holds one ad test row's inspector references: a title, three status labels and three buttons.
 * AdTestScript fills these in and wires them up.
 */
using UnityEngine;

public class AdTestElement : MonoBehaviour {

	public UnityEngine.UI.Text title;
	public UnityEngine.UI.Text bannerText;
	public UnityEngine.UI.Text interstitialText;
	public UnityEngine.UI.Text videoText;

	public GameObject bannerButton;
	public GameObject interstitialButton;
	public GameObject videoButton;
	

	void Start () {
	
	}

}
