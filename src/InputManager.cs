using UnityEngine;

namespace Base
{
    /// <summary>
    /// Launch hands it each frame's input; the back key quits the game.
    /// </summary>
    public class InputManager : SingletonTemplate<InputManager>
    {
        public void HandleInput(float deltaTime)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.Quit();
            }
        }
    }
}
