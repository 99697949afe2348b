/*
 * Shows or hides the warning object that store items open when the player cannot afford a
 * purchase; Dismiss always hides it.
 */
using UnityEngine;

namespace Assets.STORE
{
	public class NotEnoughCashWindow : MonoBehaviour 
	{
        public GameObject NotEnoughCashGameObject;

        public void Enable(bool enable)
        {
            NotEnoughCashGameObject.SetActive(enable);
        }

        public void Dismiss()
        {
            NotEnoughCashGameObject.SetActive(false);
        }
	}
}
