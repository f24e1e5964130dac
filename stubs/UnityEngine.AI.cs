// Stand-in for Unity's navigation (UnityEngine.AI): the agent walks straight on x and z toward its destination.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        private Vector3 destination, moving;
        private bool hasPath;
        public float speed = 3.5f;

        public Vector3 velocity => enabled && hasPath ? moving : Vector3.zero;
        public Vector3 nextPosition { get => transform.position; set => transform.position = value; }

        public bool SetDestination(Vector3 target)
        {
            if (!enabled)
                return false;
            destination = target;
            hasPath = true;
            return true;
        }

        /// <summary>
        /// Always true here; Unity returns false when it cannot place the agent on a NavMesh.
        /// </summary>
        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            return true;
        }

        public void ResetPath() => hasPath = false;

        private void Update()
        {
            if (!hasPath)
                return;
            var position = transform.position;
            var toTarget = new Vector3(destination.x - position.x, 0f, destination.z - position.z);
            float step = speed * Time.deltaTime, distance = toTarget.magnitude;
            if (distance <= step)
            {
                transform.position = position + toTarget;
                hasPath = false;
                return;
            }
            moving = toTarget * (speed / distance);
            transform.position = position + moving * Time.deltaTime;
        }
    }
}
