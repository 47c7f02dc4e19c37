/*
 * Component whose Start and Update have empty bodies, so it does nothing.
 */
using UnityEngine;
using DG.Tweening;

public class ColorShake : MonoBehaviour {

	void Start () {

	}

	void Update () {
	}
}
