/*
 * Serializable wrapper for one Vector3 position, listed per map in MapBtns.
 */
using UnityEngine;

[System.Serializable]
public class BtnPosition{
    public Vector3 position;

}
