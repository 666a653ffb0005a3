// Stand-in for UnityEngine.UI.InputField (Unity UI): keeps the text typed; the host calls the owner's handler itself.
namespace UnityEngine.UI
{
    public class InputField : Behaviour
    {
        public string text = "";
    }
}
