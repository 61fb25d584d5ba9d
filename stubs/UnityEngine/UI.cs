// Stand-in for the engine, not the engine: its UI parts and the scene namespace that two scripts name.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Nothing of it is called; it gives the namespace a member.
    /// </summary>
    public static class SceneManager
    {
    }
}
