/*
 * Runs the front door, which serves two purposes. A rabbit dropped here leaves for the shop. After
 * ringInterval seconds the telephone rings, and the order confirmed through ShopManager comes back
 * goHomeInterval seconds later, when the cart is added to storage and the rabbit reappears at
 * exitPoint. Separately, a looping countdown triggers a neighbour visit after a random delay. The
 * visit is resolved by the player (GoodNeighbour) or by a rabbit (RabbitNeighbour), and each
 * resolution restarts the countdown.
 */
using System.Collections;
using System.Collections.Generic;
using RabbitGame.Core;
using RabbitGame.Interfaces;
using UnityEngine;

public class DoorTask : TaskPoint, IDropTarget
{
    [SerializeField] private TelephoneItem telephoneItem;
    [SerializeField] private float ringInterval = 30f;
    [SerializeField] private float goHomeInterval = 10f;
    [SerializeField] private Transform exitPoint;
    [SerializeField] private AudioSource _audioSource;
    [SerializeField] private int neighbourPresentMoney = 50;
    [SerializeField] private GameObject NeighbourPanel;
    [SerializeField] private AudioClip doorOpedSound;
    [SerializeField] private Vector2 neighbourInterval = new Vector2(30f, 60f);

    /// <summary>
    /// True from NeighbourVisit until NeighbourExit. Because NeighbourExit starts the next
    /// countdown, only one visit chain is active at a time.
    /// </summary>
    public bool IsNeighbourVisit;
    private void Start()
    {
        StartCoroutine(NeighbourCountDown());
    }

    public override void StartTask(RabbitBrain rabbit)
    {

        // A rabbit sent while a neighbour is present deals with the neighbour instead of going to
        // the shop.
        if (IsNeighbourVisit)
        {
            RabbitNeighbour();
            StopTask(rabbit);
            return;
        }
        
        base.StartTask(rabbit);
        _audioSource.PlayOneShot(doorOpedSound);
        UI_MessageSystem.Instance.AddMessage("Заяц пошел в магазин");
        StartCoroutine(RabbitGoingToShop());
    }
    
    public override bool IsAvailable()
    {
        // The door stays available during a visit even when a rabbit is already out shopping, so a
        // second rabbit can be sent to answer it.
        return currentRabbit == null || IsNeighbourVisit;
    }

    private IEnumerator RabbitGoingToShop()
    {
        yield return new WaitForSeconds(ringInterval);
        telephoneItem.StartRing();
    }

    public override void StopTask(RabbitBrain rabbit)
    {
        base.StopTask(rabbit);
    }

    public bool CanAccept(IDraggable draggable)
    {
        return draggable is RabbitBrain;
    }

    public void Accept(IDraggable draggable)
    {
        if (draggable is RabbitBrain rabbit)
        {
            StartTask(rabbit);
        }
    }

    public void ConfirmOrder()
    {
        // Called by ShopManager.ConfirmBuy once a purchase is paid for.
        StartCoroutine(RabbitGoingHome());
    }

    public IEnumerator RabbitGoingHome()
    {
        yield return new WaitForSeconds(goHomeInterval);
        // The cart is moved into storage only now. Until then the paid items stay in
        // ShopManager._cart.
        ShopManager.Instance.AddCurrentBuy();
        // SetRabbitTransform with isIdle true also stops the rabbit's current task, which frees
        // the door.
        currentRabbit.SetRabbitTransform(exitPoint, true);
        _audioSource.PlayOneShot(doorOpedSound);
    }

    private IEnumerator NeighbourCountDown()
    {
        // The float overload of Random.Range picks a delay anywhere between the two vector
        // components. With the defaults, that is 30 to 60 seconds.
        var timer = Random.Range(neighbourInterval.x, neighbourInterval.y);
        yield return new WaitForSeconds(timer);
        NeighbourVisit();
    }

    private void NeighbourVisit()
    {
        UI_MessageSystem.Instance.AddMessage("Кто-то пришел");
        IsNeighbourVisit = true;
        // Plays the source's own clip; NeighbourExit stops it.
        _audioSource.Play();
    }

    private void NeighbourExit()
    {
        IsNeighbourVisit = false;
        _audioSource.Stop();
        _audioSource.PlayOneShot(doorOpedSound);
        StartCoroutine(NeighbourCountDown());
    }

    public void GoodNeighbour()
    {
        ResourceStorage.Instance.AddMoney(neighbourPresentMoney);
        NeighbourPanel.SetActive(true);
        UI_MessageSystem.Instance.AddMessage($"Добрые соседи подарили вам деньги: {neighbourPresentMoney}");
        NeighbourExit();
    }

    public void RabbitNeighbour()
    {
        // The integer overload returns 0 or 1, so each outcome has an even chance.
        var rand = Random.Range(0, 2);
        if (rand == 0)
        {
            // Whether 10 is taken depends on SpendMoney's result, and the message reports which
            // branch happened.
            if (ResourceStorage.Instance.SpendMoney(10))
                UI_MessageSystem.Instance.AddMessage("Заяц подумал, что пришли коллекторы и отдал деньги: 10");
            else
                UI_MessageSystem.Instance.AddMessage("Заяц попытался отдать деньги, но не нашел их");

        }
        else
        {
            // Integer division halves the gift. The default 50 gives 25, and an odd value such as
            // 51 also gives 25.
            ResourceStorage.Instance.AddMoney(neighbourPresentMoney/2);
            UI_MessageSystem.Instance.AddMessage($"Добрые соседи передали вам деньги: {neighbourPresentMoney/2}");
        }
        NeighbourExit();
    }
}
