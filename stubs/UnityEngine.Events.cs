// Stand-in for Unity's events (namespace UnityEngine.Events): only what src/ and the example call.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call) { calls += call; }

        public void Invoke()
        {
            if (calls != null) calls();
        }
    }
}
