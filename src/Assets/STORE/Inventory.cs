using UnityEngine;

namespace Assets.STORE
{
    static class Inventory
    {
        static string GetWeponKeyString(WeaponType weaponType)
        {
            // For a value whose name is Rifle this gives "RifleWeapon", and the ammo key below
            // gives "RifleAmmo".
            return weaponType.ToString() + "Weapon";
        }

        static string GetAmmoKeyString(WeaponType weaponType)
        {
            return weaponType.ToString() + "Ammo";
        }

        public static int GetAmmoNumberForWeponType(WeaponType weaponType)
        {
            return PlayerPrefs.GetInt(GetAmmoKeyString(weaponType));
        }

        public static void SetAmmoNumberForWepon(WeaponType weaponType, int ammo)
        {
            PlayerPrefs.SetInt(GetAmmoKeyString(weaponType), ammo);
        }

        public static bool ContainsWepon(WeaponType weaponType)
        {
            // A missing key reads as 0, so a weapon never bought counts as not owned, and any
            // non-zero value counts as owned.
            return PlayerPrefs.GetInt(GetWeponKeyString(weaponType)) == 0 ? false : true; 
        }

        public static int Money
        {
            get { return PlayerPrefs.GetInt("PlayerMoney"); }
            set { PlayerPrefs.SetInt("PlayerMoney", value); }
        }

        public static void PurchuseWepon(WeaponType weaponType, int itemCost)
        {
            Money -= itemCost;
            PlayerPrefs.SetInt(GetWeponKeyString(weaponType), 1);
        }

        public static void PurchuseAmmo(WeaponType weaponType, int itemCost, int ammoInClip)
        {
            Money -= itemCost;

            // The count is read, increased and written back, so ammo adds up: 30 held plus a
            // 10-round clip stores 40.
            var numberOfAmmoForWepon = GetAmmoNumberForWeponType(weaponType);
            numberOfAmmoForWepon += ammoInClip ;
            SetAmmoNumberForWepon(weaponType, numberOfAmmoForWepon);
        }
    }
}
