/*
 * Builds the language list once local data is ready: one table row per key of the localization
 * strings. Each row gets its flag and language name. Only the current language's toggle is on, and
 * the scroll view is moved to it. Clicking a row makes that language the current one in the
 * persistent data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LocalizationPanel : MonoBehaviour {

    public UIDynamicTable table;

    // Use this for initialization
    void Start () {        
        CustomUnitySingletonPersistent<LocalDataManager>.Instance.getLocalData(() =>
        {            
            // Copying the keys into an array fixes an order, so row i and languages[i] always
            // match.
            string[] languages = new string[CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.localizationStrings.Keys.Count];
            CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.localizationStrings.Keys.CopyTo(languages, 0);
            
            table.number = languages.Length;
            table.refresh();

            for (int i = 0; i < table.number; i++)
            {
                //set flag and name
                table.elementsList[i].GetComponent<SimpleContainerButton>().icon.sprite = CustomUnitySingleton<UserInterface>.Instance.flagSprites[languages[i]];
                table.elementsList[i].GetComponent<SimpleContainerButton>().title.text = CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.localizationStrings[languages[i]]["LanguageName"];

                //set switch
                table.elementsList[i].GetComponent<Toggle>().isOn = (languages[i] == CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.currentLanguage);

                if (languages[i] == CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.currentLanguage)
                {
                    // Scrolls so the current language is in view. Example: with 5 languages and
                    // the current one at row 1, the position is 1 - 1/4 = 0.75. Max(1, ...) avoids
                    // dividing by zero with a single language.
                    table.GetComponentInParent<ScrollRect>().verticalNormalizedPosition = 1 - ((float) i / Mathf.Max(1, table.number - 1));
                }

                // Copies the loop variable so that each click handler keeps its own row's
                // language.
                int index = i;
                table.elementsList[i].GetComponent<BaseUIButtonScript>().onClickAction = (aGameObject) =>
                {
                    CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.currentLanguage = languages[index];
                };
            }
        });     	
	}                
}
