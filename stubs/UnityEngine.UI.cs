// Stand-in for the engine's UI Image: only its colour, which the host shows.
namespace UnityEngine.UI;

public class Image : Behaviour
{
    public Color color = new Color(1, 1, 1, 1);
}
