/*
 * Wraps the NavMeshAgent that moves the rabbit. It sets destinations, switches the agent off while
 * the rabbit is carried or placed, and on re-enabling warps it to a given position. It also
 * mirrors the sprite to face the direction of horizontal movement.
 */
using RabbitGame.Core.Interact;
using UnityEngine;

public class RabbitMovement : MonoBehaviour
{
    [SerializeField] private UnityEngine.AI.NavMeshAgent agent;
    [SerializeField] private Transform target;

    public void GoTo(Vector3 target)
    {
        agent.SetDestination(target);
    }

    private void Update()
    {
        if (agent.velocity.x != 0)
        {
            // The sign of the X velocity gives a scale of plus or minus 1, flipping the rabbit
            // horizontally.
            transform.localScale = new Vector3(Mathf.Sign(agent.velocity.x), 1, 1);
        }
    }

    public void OffAgent()
    {
        agent.enabled = false;
    }

    public void OnAgent(Vector3 position)
    {
        agent.enabled = true;
        // nextPosition and Warp together put the agent at the new spot, and ResetPath drops any
        // destination set before it was disabled.
        agent.nextPosition = position;
        agent.Warp(position);
        agent.ResetPath();
    }
}
