// Stand-in for the Unity engine's UI (not Unity's code): the state of texts, images and input fields.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
    }

    public class InputField : Behaviour
    {
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        public string text = "";
        /// <summary>
        /// Nothing in this stub calls this delegate, unlike Unity's InputField, which calls it for
        /// each typed character.
        /// </summary>
        public OnValidateInput onValidateInput;
    }
}
