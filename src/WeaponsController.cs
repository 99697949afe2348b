/*
 * Holds inspector references to four weapon behaviours: axe, shotgun, MP5 and AK47.
 */
using UnityEngine;

public class WeaponsController : MonoBehaviour
{

    public WeaponBehavior Axe;
    public WeaponBehavior Shotgun;
    public WeaponBehavior MP5;
    public WeaponBehavior AK47;
}
