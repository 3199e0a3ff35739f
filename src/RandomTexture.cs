/*
 * Assigns one randomly chosen material from the array to the Renderer, once, on Start.
 */
using System;
using UnityEngine;

public class RandomTexture : MonoBehaviour
{
    public Material[] materials;

    void Start()
    {
        gameObject.transform.GetComponent<Renderer>().material = materials[UnityEngine.Random.Range(0, materials.Length)];
    }
}
