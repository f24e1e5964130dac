/*
 * Lets a magic hat periodically produce a rabbit. A looping coroutine waits rabbitTimerSpawn
 * seconds, shows the hat with a rabbit, and then waits until the rabbit is gone. The player can
 * drag the rabbit out through OnPickUp. If the player doesn't, Update makes it jump out at
 * spawnRabbitPoint after rabbitJumpInterval seconds. Either way the loop then starts its next
 * wait.
 */
using System.Collections;
using System.Collections.Generic;
using RabbitGame.Interfaces;
using UnityEngine;

public class MagicHat : MonoBehaviour, IDraggable
{
    private bool HasRabbit = false;
    [SerializeField] private GameObject RabbitPrefab;
    [SerializeField] private SpriteRenderer _render;
    [SerializeField] private float rabbitTimerSpawn = 10f;
    [SerializeField] private float rabbitJumpInterval = 20f;
    [SerializeField] private Sprite simpleHat;
    [SerializeField] private Sprite hatWithRabbit;
    [SerializeField] private Transform spawnRabbitPoint;

    private RabbitBrain currentRabbit;
    
    /// <summary>
    /// Reset to 0 each time a rabbit appears, and advanced by Update only while HasRabbit is true.
    /// </summary>
    private float rabbitJumpTimer;
    
    private void Start()
    {
        _render.sprite = simpleHat;
        StartCoroutine(StartRabbitSpawn());
    }
    
    private IEnumerator StartRabbitSpawn()
    {
        while (true)
        {
            yield return new WaitForSeconds(rabbitTimerSpawn);
            HasRabbit = true;
            _render.sprite = hatWithRabbit;
            UI_MessageSystem.Instance.AddMessage("Из шляпы кто-то выглядывает?");
            rabbitJumpTimer = 0;
            // Clearing HasRabbit in either Update or OnPickUp releases this wait. With the
            // defaults, a rabbit peeks out at 10 seconds, jumps at about 30 if left alone, and the
            // next one peeks at about 40.
            yield return new WaitUntil(() => !HasRabbit);
        }
    }

    private void Update()
    {
        if (HasRabbit)
        {
            rabbitJumpTimer += Time.deltaTime;
            
            if (rabbitJumpTimer > rabbitJumpInterval)
            {
                UI_MessageSystem.Instance.AddMessage($"Кто-то выпрыгнул из шляпы");
                _render.sprite = simpleHat;
                HasRabbit = false;
                var rabbitObject = Instantiate(RabbitPrefab);
                currentRabbit = rabbitObject.GetComponent<RabbitBrain>();
                // The default isIdle true places the new rabbit, turns its navigation agent on and
                // sets it to Idle, so it starts wandering.
                currentRabbit.SetRabbitTransform(spawnRabbitPoint);
            }
        }
    }

    public void OnPickUp()
    {
        if(!HasRabbit)
            return;
        _render.sprite = simpleHat;
        HasRabbit = false;
        var rabbitObject = Instantiate(RabbitPrefab);
        currentRabbit = rabbitObject.GetComponent<RabbitBrain>();
        // The new rabbit switches to Carried at once, so it follows the cursor in place of the
        // hat.
        currentRabbit.OnPickUp();
    }

    public void OnDrop()
    {
        // currentRabbit keeps pointing at the last rabbit. RabbitBrain.OnDrop acts only while that
        // rabbit is Carried, so dropping an empty hat changes nothing.
        if (currentRabbit != null)
            currentRabbit.OnDrop();
    }
}
