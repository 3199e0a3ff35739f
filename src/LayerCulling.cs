/*
 * At Start, gives the camera a cull distance for one layer. Every other layer gets 0, which Unity
 * treats as the far clip plane.
 */
using UnityEngine;

public class LayerCulling : MonoBehaviour
{
    public int layer1Index;
    public int layer1Distance;

    void Start()
    {
        float[] distances = new float[32];
        // layer1Index must be from 0 to 31.
        distances[this.layer1Index] = this.layer1Distance;
        this.GetComponent<Camera>().layerCullDistances = distances;
    }
}
