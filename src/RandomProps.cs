/*
 * Each time the object is enabled, it shows one random skin, swaps in one random mesh and can give
 * it a random Y rotation.
 */
using UnityEngine;

public class RandomProps : MonoBehaviour
{
	public GameObject[] skins;
	public Mesh[] meshes;
	public bool randomRotationY = true;

	void OnEnable()
	{
		if ( skins != null && skins.Length > 0 )
		{
			// Random.Range with int arguments excludes the maximum, so the index stays within
			// 0..Length-1; the loop then hides every other skin.
			var randIndex = Random.Range( 0, skins.Length );

			for ( var i = 0 ; i < skins.Length ; i++ )
				skins[ i ].SetActive( i == randIndex );
		}

		if ( meshes != null && meshes.Length > 0 && gameObject.GetComponent<MeshFilter>() != null )
			gameObject.GetComponent<MeshFilter>().mesh = meshes[ Random.Range( 0, meshes.Length ) ];

		// The integer range is 0 to 358.
		if ( randomRotationY )
			Utils.setEulerY( transform, Random.Range( 0, 359 ) );
	}
}
