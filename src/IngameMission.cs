/*
 * Holds the in-game mission's main target transforms.
 */
using System.Collections.Generic;
using UnityEngine;

public class IngameMission : MonoBehaviour
{
    public List<Transform> mainTarget = new List<Transform>();
}
