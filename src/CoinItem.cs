/*
 * Holds one daily bonus entry's icon and its two reward texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinItem : MonoBehaviour
{
    public Image icon;
    public Text nomalReward;
    public Text ADReward;
}
