/*
 * When a Player-layer collider enters, shows the panel and starts fading the image from
 * transparent to black in fixed steps. It quits the application once the image is fully opaque.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndGame : MonoBehaviour
{
    public GameObject panel;
    public Image img;

    private bool start = false;
    private float alpha = 0f;

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            start = true;
            panel.SetActive(true);
        }
    }

    // Fade to black and then quit the game
    private void FixedUpdate()
    {
        if (start)
        {
            // Steps of 0.005 per physics step reach 1 after 200 steps, which is four seconds at a
            // 0.02 s fixed timestep.
            alpha += 0.005f;
            img.color = new Color(0f, 0f, 0f, alpha);
            if (alpha >= 1f)
            {
                Application.Quit();
            }
        }
    }
}
