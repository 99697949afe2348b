/*
 * Gives static access to the scene's StoreWindowController and NotEnoughCashWindow. Each is looked
 * up with FindObjectOfType on first use and cached. Unity's overloaded null check makes a
 * destroyed object compare equal to null, so after a scene reload the next access searches again.
 */
using UnityEngine;

namespace Assets.STORE
{
    class Store
    {
        static StoreWindowController _storeWindowController;

        public static StoreWindowController StoreWindowController
        {
            get 
            {
                if (_storeWindowController == null)
                {
                    _storeWindowController = MonoBehaviour.FindObjectOfType<StoreWindowController>();
                }
                return Store._storeWindowController;
            }
            private set { Store._storeWindowController = value; }
        }

        static NotEnoughCashWindow _notEnoughCashWindow;

        public static NotEnoughCashWindow NotEnoughCashWindow
        {
            get 
            {
                if (_notEnoughCashWindow == null)
                {
                    _notEnoughCashWindow = MonoBehaviour.FindObjectOfType<NotEnoughCashWindow>();
                }
                return Store._notEnoughCashWindow; 
            }
            private set { Store._notEnoughCashWindow = value; }
        }
    }
}
