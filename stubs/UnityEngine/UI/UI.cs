// A stand-in of the Unity engine's UI, written from this project's scripts. Not the engine's code.
namespace UnityEngine.UI {
    public class Text : MonoBehaviour {
        public string text;
    }

    public class Slider : MonoBehaviour {
        public float value;
    }
}
