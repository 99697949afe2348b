/*
 * Drives one ammo entry in the store. It reads its price from the cost label's text and shows the
 * buy button only once the matching weapon is owned. On purchase it takes the money and adds one
 * clip's worth of ammo through Inventory, then updates the shared coin label. Start and
 * RefreshView do nothing for items flagged basicWeapon.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.STORE
{
    public class AmmoStoreItem : MonoBehaviour
    {
        public WeaponType WeaponType;
        public Text ItemCostLabel;
        public Button BuyButton;
        public Text BuyThisWeaponFirst;
        public Text PossesedAmmoNumber;
        public int AmmoInClip;
        private int _itemCost;
        public bool basicWeapon;

        void Start()
        {
            if (basicWeapon)
                return;

            // The label may hold only digits plus dollar signs and spaces, so "$ 250" becomes
            // "250"; any other text makes Int32.Parse throw, which leaves the cost at zero and
            // skips the first refresh.
            var costStringWithoutDolloar = ItemCostLabel.text.Replace('$', ' ').Trim();
            _itemCost = Int32.Parse(costStringWithoutDolloar);
            RefreshView();
        }

        public void RefreshView()
        {
            if (basicWeapon)
                return;

            // The buy row is the button's parent and is shown only once the weapon is owned; the
            // hint to buy the weapon first is shown in exactly the opposite case.
            BuyButton.transform.parent.gameObject.SetActive(Inventory.ContainsWepon(WeaponType));
            BuyThisWeaponFirst.enabled = Inventory.ContainsWepon(WeaponType) ? false : true;
            // The count comes from Inventory, so calling RefreshView after a purchase shows the
            // new total.
            PossesedAmmoNumber.text = Inventory.GetAmmoNumberForWeponType(WeaponType).ToString();
        }

        public void BuyButtonClicked()
        {

            if (Inventory.Money >= _itemCost)
            {
                Inventory.PurchuseAmmo(WeaponType, _itemCost, AmmoInClip); 
                Store.StoreWindowController.Coins.text = Inventory.Money.ToString() + " $";
                RefreshView();

                this.audio.Play();
            }
            else
            {
                Store.NotEnoughCashWindow.Enable(true);
            }
        }
    }
}
