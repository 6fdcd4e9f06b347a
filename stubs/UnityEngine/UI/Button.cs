// Stand-in for the Unity engine: a UI button that only takes focus.
namespace UnityEngine.UI
{
    public class Button : Component
    {
        /// <summary>Gives this button focus; the host reads it as Engine.focused.</summary>
        public void Select()
        {
            Engine.focused = this;
        }
    }
}
