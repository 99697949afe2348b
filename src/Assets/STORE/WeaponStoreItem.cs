/*
 * Drives one weapon entry in the store. While the weapon is not owned it shows a buy button. Once
 * owned it shows a purchased label and, if a noAmmo label is set, flags an empty ammo count.
 * Buying sends an analytics event named after the weapon type, takes the cost through Inventory,
 * adds three clips of free ammo and updates the shared coin label. Too little money opens the
 * not-enough-cash window instead. Start and RefreshView skip items flagged basicWeapon.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Cloud.Analytics;

namespace Assets.STORE
{
    public class WeaponStoreItem : MonoBehaviour
    {
        public WeaponType WeaponType;
        public int ItemCost;
        public Text PurchuasedText;
        public Button BuyButton;
        public int bulletsPerClip;
        public bool basicWeapon;
        public Text noAmmo;

        void Start()
        {
            if (basicWeapon)
                return;

            RefreshView();
        }

        public void RefreshView()
        {
            if (basicWeapon)
                return;

            // Every refresh also rewrites the shared coin label, so switching to the weapons tab
            // brings the label up to date.
            Store.StoreWindowController.Coins.text = Inventory.Money.ToString() + " $";
            BuyButton.transform.parent.gameObject.SetActive(!Inventory.ContainsWepon(WeaponType));
            PurchuasedText.enabled = Inventory.ContainsWepon(WeaponType);
            if (noAmmo != null)
            {
                // Shown only when the weapon is owned and its stored ammo count is zero.
                noAmmo.enabled = Inventory.GetAmmoNumberForWeponType(WeaponType) == 0 && Inventory.ContainsWepon(WeaponType);
            }
        }

        public void BuyButtonClicked()
        {
            if (Inventory.Money >= ItemCost)
            {
                string eventName = WeaponType.ToString();
                var eventPayload = new Dictionary<string, object>
                {
                    { "", 0 },
                };
                UnityAnalytics.CustomEvent(eventName, eventPayload);

                Inventory.PurchuseWepon(WeaponType, ItemCost);
                // The ammo is added at no cost: with 12 bullets per clip the stored count rises by
                // 36.
                Inventory.PurchuseAmmo(WeaponType, 0, (3 * bulletsPerClip));
                // The view is updated directly here instead of through RefreshView.
                BuyButton.transform.parent.gameObject.SetActive(false);
                PurchuasedText.enabled = true;
                Store.StoreWindowController.Coins.text = Inventory.Money.ToString() + " $";

                this.audio.Play();
            }
            else
            {
                Store.NotEnoughCashWindow.Enable(true);
            }
        }
    }
}
