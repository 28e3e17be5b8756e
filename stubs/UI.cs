// Stand-in for the Unity engine: UI buttons and texts, events and scene loading.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public readonly UnityEvent onClick = new UnityEvent();

        /// <summary>Kept as the component's enabled state, which prints its changes.</summary>
        public bool interactable
        {
            get => enabled;
            set => enabled = value;
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        string shown = "";

        public string text
        {
            get => shown;
            set
            {
                if (shown == value) return;
                shown = value;
                UnityEngine.Engine.Print(name, "\"" + value + "\"");
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>The scenes that the host registers, each as the code that builds it.</summary>
        public static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
        internal static string active;

        public static Scene GetActiveScene() => new Scene { name = active };

        /// <summary>The load happens at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.nextScene = sceneName;
    }
}
