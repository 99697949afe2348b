/*
 * At scene start, optionally wipes every PlayerPrefs key and then optionally adds money to the
 * stored balance, in that order.
 */
using UnityEngine;
using Assets.STORE;

public class RestartPrefs : MonoBehaviour
{
    public bool restartPrefs;
    public bool addMoney;
    public int money;

	// Use this for initialization
	void Start () 
    {
        if (restartPrefs)
            PlayerPrefs.DeleteAll();

        if (addMoney)
            Inventory.Money += money;
	}
	
}
