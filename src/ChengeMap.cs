using UnityEngine;

/// <summary>
/// Empty component. Start has no body.
/// </summary>
public class ChengeMap : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

}
