/*
 * Runs the store screen: it shows the coin balance, switches between the weapons, ammo and other
 * lists as tabs, and starts the game scene. Each Load...List call hides the current list, shows
 * the chosen one and recolors the tab labels so only the chosen one has ActiveColor. The weapon
 * and ammo tabs then refresh their items so they show purchases made on another tab. _currentList
 * starts as WeaponsList, so the weapons list is treated as the one visible at start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Cloud.Analytics;

namespace Assets.STORE
{
    public class StoreWindowController : MonoBehaviour
    {
        GameObject _currentList;
        /// <summary>
        /// The Inspector value is shown unless TakeCoinsFromPrefs is on; in that case Start
        /// replaces it with the stored balance.
        /// </summary>
        public int PlayerCoins;
        public bool TakeCoinsFromPrefs = false;
        public GameObject WeaponsList;
        public GameObject AmmoList;
        public GameObject OtherList;
        public Color ActiveColor;
        public Color UnactiveColor;
        public Text Weapons;
        public Text Ammo;
        public Text Other;
        public Text Coins;
        public WeaponStoreItem[] WeponsStoreItems;
        public AmmoStoreItem[] AmmoStoreItems;        
        public GameObject Loading;

        // Use this for initialization
        void Start()
        {
            _currentList = WeaponsList;
            if (TakeCoinsFromPrefs)
            {
                PlayerCoins = Inventory.Money;
            }
            // This only sets the label; store items later overwrite it with Inventory.Money after
            // each purchase.
            Coins.text = PlayerCoins + " $";
        }

        public void Play()
        {
            Loading.SetActive(true);
            Application.LoadLevel("Game");
        }

        void RefreshWeaponItems()
        {
            foreach (var weaponStoreItem in WeponsStoreItems)
            {
                weaponStoreItem.RefreshView();
            }
        }

        void RefreshAmmoItems()
        {
            foreach (var ammoStoreItem in AmmoStoreItems)
            {
                ammoStoreItem.RefreshView();
            }
        }

        public void LoadWeaponList()
        {
            // Choosing the tab already shown skips the swap but still refreshes its items.
            if (WeaponsList != _currentList)
            {
                DisactivateText();
                // _currentList is assigned in Start, so these handlers depend on Start having run
                // first.
                _currentList.SetActive(false);
                WeaponsList.SetActive(true);
                _currentList = WeaponsList;
                Weapons.color = ActiveColor;
            }

            RefreshWeaponItems();
        }

        public void LoadAmmoList()
        {
            if (AmmoList != _currentList)
            {
                DisactivateText();
                _currentList.SetActive(false);
                AmmoList.SetActive(true);
                _currentList = AmmoList;
                Ammo.color = ActiveColor;
            }

            RefreshAmmoItems();
        }

        public void LoadOtherList()
        {
            // Unlike the two tabs above, this one swaps the view but refreshes no items.
            if (OtherList != _currentList)
            {
                DisactivateText();
                _currentList.SetActive(false);
                OtherList.SetActive(true);
                _currentList = OtherList;
                Other.color = ActiveColor;
            }
        }

        void DisactivateText()
        {
            // All three labels go back to UnactiveColor, and then the caller paints the chosen
            // tab.
            Weapons.color = UnactiveColor;
            Ammo.color = UnactiveColor;
            Other.color = UnactiveColor;
        }
    }
}
