// Stand-in for Unity's navigation (namespace UnityEngine.AI): an enabled agent walks straight to
// its destination at its speed and stops within its stoppingDistance. There is no navigation mesh.
namespace UnityEngine.AI
{
    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f, stoppingDistance;
        Vector3 destination, heading;
        bool hasPath;

        public Vector3 velocity { get { return enabled ? heading : Vector3.zero; } }

        public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, destination) : 0; } }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        void Update()
        {
            float left = remainingDistance;
            // Halts halfway into the stopping distance, so that it reads as arrived and not as 0.
            heading = left >= stoppingDistance && left > 0 ? (destination - transform.position).normalized * speed : Vector3.zero;
            transform.position = transform.position + heading * System.Math.Min(Time.deltaTime, (left - stoppingDistance / 2) / speed);
        }
    }
}
