/*
 * Polls the shared InputManager every frame to quit the application or to reload the first scene
 * in build order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    private InputManager inputManager;

    public void Start()
    {
        // Awake on InputManager runs before any Start, so Instance is already set here.
        inputManager = InputManager.Instance;
    }

    // Update is called once per frame
    void Update()
    {
        if (inputManager.QuitPressed())
        {
            Application.Quit();
        }
        if (inputManager.RestartPressed())
        {
            // Build index 0 is the first scene in the build list.
            SceneManager.LoadScene(0);
        }
    }
}
