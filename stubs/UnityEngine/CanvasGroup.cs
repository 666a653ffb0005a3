// Stand-in for UnityEngine.CanvasGroup (Unity engine): keeps alpha, interactable and blocksRaycasts.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}
