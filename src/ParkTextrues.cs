using UnityEngine;

/// <summary>
/// Scrolls the main texture sideways and tints it once at start.
/// </summary>
public class ParkTextrues : MonoBehaviour
{
    public Color color;
    public Vector2 vec = Vector2.zero;
    public float speed = 1;

    // Use this for initialization
    void Start()
    {
        GetComponent<Renderer>().material.SetColor("_TintColor", color);
    }

    // Update is called once per frame
    void Update()
    {
        vec.x += speed * Time.deltaTime;

        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", vec);

        // Wrap back to 0 once past 1 so the offset stays within one texture width.
        if (vec.x > 1)
        {
            vec.x = 0;
        }
    }
}
