/*
 * Persistent local singleton for purchases; addProduct defaults to a price of 0.99 and a
 * consumable product.
 */
using UnityEngine;

public class StoreManager : PersistentLocalSingleton<StoreManager> {
	protected override void CustomStart ()
	{
	}

	public static void addProduct(string SKU, float defaulPrice = 0.99f, bool isConsumable = true){
	}

	protected override void CustomDestroy ()
	{
	}

	public void buyDiamondPack(int index, int value){
	}
}
