/*
 * Fills the more-games table once local data is ready. It sets the row count to the number of
 * cross-promotion thumbs and refreshes the table, then tells each row's CrosspromotionPanelButton
 * its thumb index.
 */
using UnityEngine;

public class CrosspromotionMoreGamesPanel : MonoBehaviour {
    
    public UIDynamicTable table;
  
    // Use this for initialization
    void Start () {
        CustomUnitySingletonPersistent<LocalDataManager>.Instance.getLocalData(() =>
        {
            // The count is set and the table refreshed before the loop, which reads one entry of
            // elementsList per thumb.
            table.number = CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.crossPromotion.thumbs.Count;
            
            table.refresh();

            for (int i = 0; i < CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.crossPromotion.thumbs.Count; i++)
            {
                table.elementsList[i].GetComponent<CrosspromotionPanelButton>().setButton(i);
            }
        });     	
	}
}
