/*
 * Restarts the active scene by reloading it by name, and on Escape shows a native yes/no alert
 * where button index 0 quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace EasyMobile.Demo
{
    public class DemoHomeController : MonoBehaviour
    {
        // Restart the current scene
        public void Restart()
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }

        void Update()
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                var alert = NativeUI.ShowTwoButtonAlert("Exit App", "Do you want to exit?", "Yes", "No");
                // If no alert is returned, the key press does nothing.
                if (alert != null)
                {
                    alert.OnComplete += (int button) => 
                    {
                        if (button == 0)
                        {
                            Application.Quit();
                        }
                    };
                }
            }
        }
    }
}
