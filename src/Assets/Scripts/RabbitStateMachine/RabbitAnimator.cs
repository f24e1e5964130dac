/*
 * Drives three Animator booleans each frame: two from the rabbit's state and one from whether the
 * navigation agent's speed exceeds 0.1.
 */
using UnityEngine;

public class RabbitAnimator : MonoBehaviour
{
    [SerializeField] private Animator _animator;
    [SerializeField] private SpriteRenderer _sprite;
    [SerializeField] private UnityEngine.AI.NavMeshAgent _agent;
    [SerializeField] private RabbitBrain _brain;

    private void Update()
    {
        _animator.SetBool("IsCaring", _brain.State == RabbitBrain.RabbitState.Carried);
        _animator.SetBool("DoSmth", _brain.State == RabbitBrain.RabbitState.DoingTask);
        _animator.SetBool("Run", (_agent.velocity.magnitude > 0.1f));
    }
}
