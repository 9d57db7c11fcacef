// Plain stand-in for the Unity engine, which is not rebuilt here: a UI text; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public int fontSize = 14;
    }
}
