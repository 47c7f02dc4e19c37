/*
 * Gives an object a random material on Start. RandomSkip picks an entry of targetMaterialList, and
 * ReplaceWheelMaterial swaps it into each listed renderer's shared materials. The first swap
 * replaces sourceMaterial, and later swaps replace the material used last time, so repeated calls
 * keep changing the same slot. GetRendererList collects all child renderers, inactive ones
 * included.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RandomSkin : MonoBehaviour
{
    public Material sourceMaterial;

    public Material randomMaterial;

    public Material nowUsedMaterial;
    public List<Material> targetMaterialList = new List<Material>();

    public List<Renderer> targetRendererList = new List<Renderer>();
    public void Start()
    {
        RandomSkip();
    }

    [ContextMenu("RandomSkip")]
    public void RandomSkip()
    {
        // Range(0, n * 100) % n gives 0..n-1. An empty list throws DivideByZeroException.
        randomMaterial = targetMaterialList[UnityEngine.Random.Range(0,targetMaterialList.Count * 100) % targetMaterialList.Count];
        ReplaceWheelMaterial();
    }

    [ContextMenu("ReplaceWheelMaterial")]
    public void ReplaceWheelMaterial()
    {
        for (int i = 0; i < targetRendererList.Count; i++)
        {
            if (targetRendererList[i] != null)
            {
                Material[] newMaterialList = targetRendererList[i].sharedMaterials;

                if(nowUsedMaterial == null)
                {
                    ReplaceMaterialArray(ref newMaterialList, sourceMaterial, randomMaterial);
                }
                else
                {
                    ReplaceMaterialArray(ref newMaterialList, nowUsedMaterial, randomMaterial);
			}


                // The array from sharedMaterials is a copy, so the edited array must be assigned
                // back to take effect.
                targetRendererList[i].sharedMaterials = newMaterialList;
            }
        }
		nowUsedMaterial = randomMaterial;
    }

    [ContextMenu("GetRendererList")]
    public void GetRendererList()
    {
        targetRendererList.Clear();
        targetRendererList.AddRange(gameObject.GetComponentsInChildren<Renderer>(true));
    }

    /// <summary>
    /// Replaces every element equal to old by reference. With no match, the array is left
    /// unchanged.
    /// </summary>
    public static void ReplaceMaterialArray(ref Material[] current, Material old, Material targetNew)
    {
        for (int i = 0; i < current.Length; i++)
        {
            if (old == current[i])
            {
                current[i] = targetNew;
            }
        }
    }
}
