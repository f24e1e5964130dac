/*
 * Makes a rabbit at the fridge eat while its task runs. Every eatInterval seconds it picks a
 * random storage slot and tries to spend one unit of that resource, then posts a message saying
 * whether food was found.
 */
using RabbitGame.Core;
using RabbitGame.UI;
using UnityEngine;

public class Fridge : TaskPoint
{
    [SerializeField] private StoragePanel storagePanel;
    [SerializeField] private float eatInterval = 10f;
    [SerializeField] private AudioSource _source;
    [SerializeField] private AudioClip eatingClip;
    /// <summary>
    /// Counts up only while IsBusy is true, and restarts from zero on each StartTask and after each
    /// bite.
    /// </summary>
    private float eatTimer = 0;
    private bool IsBusy;

    public override void StartTask(RabbitBrain rabbit)
    {
        base.StartTask(rabbit);
        IsBusy = true;
        eatTimer = 0;
    }

    private void Update()
    {
        if (IsBusy)
        {
            eatTimer += Time.deltaTime;
            // The comparison is strict and the timer resets to 0, so the fraction of a frame past
            // the interval is dropped. With eatInterval 10, bites land a little over 10 seconds
            // apart.
            if (eatTimer > eatInterval)
            {
                // Every slot has an equal chance, whether or not storage holds any of that
                // resource.
                var randIndex = Random.Range(0, storagePanel.slots.Count);
                var randSlot = storagePanel.slots[randIndex];
                if (ResourceStorage.Instance.SpendResource(randSlot.resType, 1))
                {
                    UI_MessageSystem.Instance.AddMessage($"Заяц съел из холодильника: {randSlot.resName}");
                    _source.PlayOneShot(eatingClip);
                }

                else
                    UI_MessageSystem.Instance.AddMessage($"Заяц не нашел в холодильнике: {randSlot.resName}");
                eatTimer = 0;
            }
        }
    }

    public override void StopTask(RabbitBrain rabbit)
    {
        base.StopTask(rabbit);
        IsBusy = false;
    }
}
