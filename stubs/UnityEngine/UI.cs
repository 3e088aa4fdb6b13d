// Stand-in for Unity's UI: the state of each control, with the trace telling of changes.
namespace UnityEngine.UI
{
    public sealed class Image : Behaviour
    {
        float fill = 1f;
        public float fillAmount { get => fill; set => fill = value < 0 ? 0 : value > 1 ? 1 : value; }
    }

    public sealed class Text : Behaviour
    {
        string value = "";
        public string text
        {
            get => value;
            set
            {
                if (this.value != value)
                    Engine.Log("text " + name + " = \"" + value + "\"");
                this.value = value;
            }
        }
    }

    public sealed class Button : Behaviour
    {
        bool on = true;
        public bool interactable
        {
            get => on;
            set
            {
                if (on != value)
                    Engine.Log("button " + name + (value ? " enabled" : " disabled"));
                on = value;
            }
        }
    }

    public sealed class RawImage : Behaviour
    {
        public Texture texture;
    }
}
