// Stand-in for UnityEngine.Behaviour (Unity engine): a component that can be enabled or disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool e_Enabled = true;

        public bool enabled
        {
            get { return e_Enabled; }
            set
            {
                if (e_Enabled == value)
                    return;
                e_Enabled = value;
                if (this is MonoBehaviour)
                    EngineLoop.RefreshBehaviour((MonoBehaviour)this);
            }
        }

    }
}
