/*
 * Holds one cutscene spot: its camera, camera path and student positions.
 */
using System.Collections.Generic;
using UnityEngine;

public class FinishSchoolAnimationPoint : MonoBehaviour
{
    public Camera targetCamera;
    public CameraTween cameraTween;
    public List<Transform> studentPosition = new List<Transform>();
}
