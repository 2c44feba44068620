// Stand-in for UnityEngine.AI's NavMeshAgent: no navmesh; the agent moves its transform straight toward the destination at its speed each frame.
using System;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour, IMediaTicking
    {
        Vector3 mDestination;

        public float speed { get; set; } = 3.5f;
        public bool hasPath { get; private set; }

        // Only an enabled agent in an active object takes a destination, as in Unity.
        public bool SetDestination(Vector3 target)
        {
            if (!MediaClock.IsLive(this))
            {
                Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh.");
                return false;
            }
            mDestination = target;
            hasPath = true;
            MediaClock.Add(this);
            return true;
        }

        public void ResetPath()
        {
            hasPath = false;
        }

        bool IMediaTicking.Tick(float deltaTime)
        {
            if (!hasPath)
            {
                return false;
            }
            if (!MediaClock.IsLive(this))
            {
                // A disabled agent drops its path.
                ResetPath();
                return false;
            }
            Vector3 position = transform.position;
            Vector3 toTarget = mDestination - position;
            float distance = toTarget.magnitude;
            if (distance <= 1e-5f)
            {
                return true;
            }
            Vector3 direction = toTarget / distance;
            float travel = Math.Min(speed * deltaTime, distance);
            transform.position = position + direction * travel;
            return true;
        }
    }
}
