// Stand-in of the Unity engine's UI components: only the state the game's scripts read and set.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public bool interactable = true;
    }

    public class Image : Component
    {
        public Color color = Color.white;
    }
}
