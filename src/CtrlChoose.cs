/*
 * Stores the chosen control scheme. Start reads the index from the PlayerPrefs key "CtrlType"
 * (default 0). Choose saves a new index, casts it to CtrlType, and shows only the matching marker
 * in yess.
 */
using UnityEngine;

public class CtrlChoose : MonoBehaviour {


   public enum CtrlType
   {
       Buttons,
       SteeringWheel,
       Tilt
   }

    public CtrlType nowType;

   public GameObject[] yess;

    public int nowChoose;
	// Use this for initialization
	void Start () {
	   // nowType is not set here; it keeps its inspector value until Choose runs.
	   nowChoose= PlayerPrefs.GetInt("CtrlType",0);
       Freash();
	}


   private void Freash()
   {
       for (int i = 0; i < yess.Length; i++)
       {
           yess[i].SetActive(false);
       }
       // yess must have more entries than the stored index; otherwise this throws.
       yess[nowChoose].SetActive(true);
   }

    public void Choose1()
    {
        Choose(0);
    }

	public void Choose2()
    {
        Choose(1);
    }

	public void Choose3()
    {
         Choose(2);
    }

    public void Choose(int id)
    {
        nowChoose = id;
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        nowType = (CtrlType)id;
        Freash();
    }
}
