/*
 * Gives a UI hook, exitClick, that quits through Application.Quit.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

public class ExitPanel : MonoBehaviour {

    void OnEnable() {
    }

    public void exitClick()
    {
        Application.Quit();
    }
}
