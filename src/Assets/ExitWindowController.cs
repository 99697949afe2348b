/*
 * Toggles the ExitWindow object on and off, and LoadMenu replaces the current scene with the scene
 * named Menu.
 */
using UnityEngine;

namespace Assets
{
    public class ExitWindowController : MonoBehaviour
    {
        public GameObject ExitWindow;

        public void LoadMenu()
        {
            Application.LoadLevel("Menu");
        }

        public void ResumeGame()
        {
            ExitWindow.SetActive(false);
        }

        public void ShowExitWindow()
        {
            ExitWindow.SetActive(true);
        }
    }
}
