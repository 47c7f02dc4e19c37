/*
 * Replaces the wheel model under this transform with the prefab at Resources path "Wheel/" plus
 * the data's resouce value. The load is skipped when the current wheel already has that name.
 */
using GameDataEditor;
using UnityEngine;

public class PartyBusWheelChanger : MonoBehaviour
{
    public GDEItemData wheelData;
    public GameObject currentWheel;

    public GameObject wheelPrefab;

    public void UpdateWheel(GDEItemData data)
    {
        Debug.Log("using the founction : ====================> updatewheel");
        wheelData = data;
        Debug.Log("wheel name is " + wheelData.resouce);
        if (currentWheel != null && currentWheel.name == wheelData.resouce)
        {
            return;
        }
        wheelPrefab = Resources.Load<GameObject>("Wheel/" + wheelData.resouce);
        Debug.Log("using the wheel : " + (wheelPrefab != null ? wheelPrefab.name : "null"));
        if (wheelPrefab != null)
        {
            // With no tracked wheel, the first child counts as the existing wheel and is
            // destroyed. If the prefab fails to load, the old wheel stays.
            if (currentWheel == null)
            {
                if (transform.childCount > 0)
                {
                    Destroy(transform.GetChild(0).gameObject);
                }
            }
            else
            {
                Destroy(currentWheel);
            }
            currentWheel = Instantiate(wheelPrefab, transform.position, transform.rotation);
            currentWheel.transform.parent = transform;
            currentWheel.transform.localScale = wheelPrefab.transform.localScale;
            // Naming the instance after the prefab lets the name check above skip repeated
            // requests.
            currentWheel.name = wheelPrefab.name;
        }
    }
}
