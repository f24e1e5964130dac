/*
 * Models the telephone, which DoorTask makes ring after a rabbit leaves for the shop. While it
 * rings, the player can click it to open the shop and order by hand. Alternatively, a rabbit can
 * answer it as a task, which orders one random item through ShopManager.AddRandomBuy. Either
 * answer stops the ringing and clears the flag shared with RabbitTaskManager.
 */
using RabbitGame.Interfaces;
using UnityEngine;

public class TelephoneItem : TaskPoint, IInteractable
{
    [SerializeField] private AudioSource _audioSource;
    [SerializeField] private AudioClip _ringClip;
    [SerializeField] private AudioClip _speakClip;

    public bool IsRing;

    public override bool IsAvailable()
    {
        // Rabbits can choose the phone only while it rings and no rabbit occupies it.
        return currentRabbit == null && IsRing;
    }

    public override void StartTask(RabbitBrain rabbit)
    {
        UI_MessageSystem.Instance.AddMessage("Заяц ответил на телефон и попросил вкусняшек");
        StopTelephone();
        ShopManager.Instance.AddRandomBuy();
        // The rabbit's task ends at once; the phone never keeps a rabbit busy.
        StopTask(rabbit);
    }

    public void StartRing()
    {
        // Sets the shared RabbitTaskManager flag, which StopTelephone clears again.
        RabbitTaskManager.Instance.IsTelephoneRing = true;
        IsRing = true;
        _audioSource.clip = _ringClip;
        _audioSource.Play();
        UI_MessageSystem.Instance.AddMessage("Вам звонят");
    }

    public void Interact()
    {
        if (IsRing)
        {
            ShopManager.Instance.OpenShop();
            StopTelephone();
        }
    }

    private void StopTelephone()
    {
        _audioSource.Stop();
        // The ring is stopped first, so the speaking clip plays on its own.
        _audioSource.PlayOneShot(_speakClip);
        IsRing = false;
        RabbitTaskManager.Instance.IsTelephoneRing = false;
    }

    public void OnHoverEnter()
    {
    
    }

    public void OnHoverExit()
    {
    
    }
}
