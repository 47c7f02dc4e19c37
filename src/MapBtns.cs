using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serializable so it can be edited inside an owning component in the Inspector.
/// </summary>
[System.Serializable]
public class MapBtns
{
    public int mapNum;
    public List<BtnPosition> btns;
}
