/*
 * Pulses the mesh material's _TintColor toward endColor and back, each leg taking time seconds.
 */
using UnityEngine;
using DG.Tweening;

public class MaterialColorBlink : MonoBehaviour
{
    Material material;
    public float time = 1;
    public Color startColor = Color.white;
    public Color endColor =Color.clear;
	// Use this for initialization
	void Start () {
        // Reading .material gives this renderer its own copy of the material, so other objects
        // sharing it do not blink.
        material =  GetComponent<MeshRenderer>().material;
        // Yoyo reverses direction on each of the 10000 loops.
        material.DOColor(endColor, "_TintColor", time).SetLoops(10000, LoopType.Yoyo);
	}
}
