/*
 * Enum listing the weapon kinds available, M1911 through M4.
 */
using UnityEngine;

namespace Assets.STORE
{
    public enum WeaponType { M1911, Axe, Shootgun, MP5, AK47, M4 }
}
