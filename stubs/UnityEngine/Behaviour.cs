// Stands in for Unity's Behaviour: a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        // Enabling an awoken script on an active object calls its OnEnable.
        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value)
                    return;
                enabledFlag = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (value && !(mb is null) && mb.awoken && !(go is null) && go.activeInHierarchy && !Engine.building)
                    Messenger.CallLifecycle(mb, "OnEnable");
            }
        }
    }
}
