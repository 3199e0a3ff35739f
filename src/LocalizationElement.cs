/*
 * Fills a sibling Text with the localized string for key once local data is available. The string
 * can be uppercased and wrapped in a prefix and suffix. Changing the prefix or suffix redraws it.
 * updateKey does the reverse and finds the key for the text already shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationElement : MonoBehaviour {

    public string key;
    public bool uppercase;

    [SerializeField]
    private string mPrefix = " ";

    [SerializeField]
    private string mSufix = " ";

    public string prefix {
        get {
            // Blank or whitespace-only values become empty. Example: prefix " " adds nothing,
            // while "- " adds itself as it is.
            return (Utils.IsNullOrWhiteSpace(mPrefix)) ? string.Empty : mPrefix;
        }
        set {
            mPrefix = value;
            updateText();
        }
    }

    public string sufix {
        get {
            return (Utils.IsNullOrWhiteSpace(mSufix)) ? string.Empty : mSufix;
        }
        set {
            mSufix = value;
            updateText();
        }
    }

    private void OnEnable() {
        // Waits for local data on each enable, so a language change takes effect the next time the
        // element is shown.
        CustomUnitySingletonPersistent<LocalDataManager>.Instance.getLocalData(() =>
        {
            updateText();
        });
    }

	void Start () {
            
	}
    
    public void updateKey() {
        if (GetComponent<Text>() != null) {
            // Asks LocalDataManager for the key that matches the current text, for example to fill
            // key from text typed into the scene.
            key = CustomUnitySingletonPersistent<LocalDataManager>.Instance.localizedKey(GetComponent<Text>().text);
        }
    }

    public void updateText() {           
        if (gameObject != null && GetComponent<Text>() != null) {
            GetComponent<Text>().text = prefix + CustomUnitySingletonPersistent<LocalDataManager>.Instance.localizedText(key, uppercase) + sufix;

            GetComponent<Text>().enabled = false;
            GetComponent<Text>().enabled = true;
        }
    }
}
