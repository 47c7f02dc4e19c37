/*
 * Editor helper whose GetPoints command rebuilds StandPoints from child transform positions. It
 * clears the list first, so repeated runs don't duplicate entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class StudentsStanPoint : MonoBehaviour
{
    public List<Vector3> StandPoints = new List<Vector3>();

    [ContextMenu("获取子点")]
    public void GetPoints()
    {
        Transform[] posT = transform.GetComponentsInChildren<Transform>();
        StandPoints.Clear();

        for (int i = 0; i < posT.Length; i++)
        {
            if (posT[i] != transform)
            {
                // World positions of every descendant, this transform excluded.
                StandPoints.Add(posT[i].position);
            }

        }
    }
}
