using UnityEngine;

public class MiniMap : MonoBehaviour
{
    public Vector2 centeroffset;
    public RectTransform busPoint;

    // The bus marker follows the user car's x/z on the map image.
    void Update()
    {
        if (CarParkGameRule.single != null && CarParkGameRule.single.userCar != null)
        {
            Vector3 car = CarParkGameRule.single.userCar.transform.position;
            busPoint.anchoredPosition = new Vector2(car.x, car.z) + centeroffset;
        }
    }
}
