// Stand-in for Unity's UI components (not the engine): they hold what they would draw.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;

        // Sizes are not modelled here, so there is nothing to fit to the sprite.
        public void SetNativeSize()
        {
        }
    }

    public class Text : Component
    {
        public string text = "";
        public Color color = Color.white;
    }
}
