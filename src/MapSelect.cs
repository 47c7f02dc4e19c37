using UnityEngine;

/// <summary>
/// Start and Update have no body; this component adds no behaviour.
/// </summary>
public class MapSelect : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
