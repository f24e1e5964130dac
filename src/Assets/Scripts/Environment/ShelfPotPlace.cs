/*
 * A task point that is also a drop target: a dropped Pot moves to its table position, and a
 * dropped rabbit, if the place is free, is sent to the stand point and starts the sandwich task.
 * While currentRabbit is set, a coroutine waits rabbitCookTime per round and rolls a percentage
 * that picks a good sandwich, a bad one, or a loss of ingredients. Each round tries three recipes
 * in a fixed order and uses the first whose ingredients are all in storage.
 */
using DG.Tweening;
using RabbitGame.Core;
using RabbitGame.Interfaces;
using UnityEngine;

namespace RabbitGame.Environment
{
    public class ShelfPotPlace : TaskPoint, IDropTarget
    {
        /// <summary>
        /// Seconds between cooking rounds; the first result comes only after one full wait.
        /// </summary>
        [SerializeField] private float rabbitCookTime = 5f;
        
        /// <summary>
        /// Set in StartTask and cleared in StopTask; while it is set, Accept turns away another
        /// rabbit.
        /// </summary>
        private bool isBusy = false;
        private Coroutine currentCoroutine;
        
        public bool IsBusy => isBusy;

        public override void StartTask(RabbitBrain rabbit)
        {
            base.StartTask(rabbit);

            UI_MessageSystem.Instance.AddMessage("Заяц начал делать бутерброды");
            isBusy = true;
            // The handle is kept so that StopTask can stop this exact coroutine.
            currentCoroutine = StartCoroutine(MakeSandwich());
        }

        private System.Collections.IEnumerator MakeSandwich()
        {
            // Checked only before each wait, so if currentRabbit becomes null mid-wait, that round
            // still finishes unless StopTask has stopped the coroutine.
            while (currentRabbit != null)
            {
                yield return new WaitForSeconds(rabbitCookTime);

                // The int overload gives 0 to 99. With the <= tests, 0–33 (34 values) makes good
                // sandwiches, 34–66 (33 values) bad ones, and 67–99 (33 values) a loss.
                int randomPercent = Random.Range(0, 100);
                ResourceStorage rs = ResourceStorage.Instance;

                if (randomPercent <= 33)
                {
                    // All recipes need Bread: Sausage with Cheese is tried first, then Butter with
                    // Roe, then Butter with Shprot. Each failed HasResource logs a shortage, so
                    // one round can log several.
                    if (rs.HasResource(ResourceStorage.ResourceType.Bread)
                        && rs.HasResource(ResourceStorage.ResourceType.Sausage)
                        && rs.HasResource(ResourceStorage.ResourceType.Cheese))
                    {
                        // The return values are ignored because the HasResource checks just above
                        // guarantee that each spend of 1 succeeds.
                        rs.SpendResource(ResourceStorage.ResourceType.Bread, 1);
                        rs.SpendResource(ResourceStorage.ResourceType.Sausage, 1);
                        rs.SpendResource(ResourceStorage.ResourceType.Cheese, 1);
                        // AddResource posts its own received-item message, so a success needs no
                        // extra message here.
                        rs.AddResource(ResourceStorage.ResourceType.SandwichSausageNormal);
                    }
                    else if (rs.HasResource(ResourceStorage.ResourceType.Bread)
                        && rs.HasResource(ResourceStorage.ResourceType.Butter)
                        && rs.HasResource(ResourceStorage.ResourceType.Roe))
                    {
                        rs.SpendResource(ResourceStorage.ResourceType.Bread, 1);
                        rs.SpendResource(ResourceStorage.ResourceType.Butter, 1);
                        rs.SpendResource(ResourceStorage.ResourceType.Roe, 1);
                        rs.AddResource(ResourceStorage.ResourceType.SandwichRoeNormal);
                    }
                    else if (rs.HasResource(ResourceStorage.ResourceType.Bread)
                             && rs.HasResource(ResourceStorage.ResourceType.Butter)
                             && rs.HasResource(ResourceStorage.ResourceType.Shprot))
                    {
                        rs.SpendResource(ResourceStorage.ResourceType.Bread, 1);
                        rs.SpendResource(ResourceStorage.ResourceType.Butter, 1);
                        rs.SpendResource(ResourceStorage.ResourceType.Shprot, 1);
                        rs.AddResource(ResourceStorage.ResourceType.SandwichShprotNormal);
                    }
                    else
                    {
                        // Reached only when no recipe has every ingredient; nothing is spent.
                        UI_MessageSystem.Instance.AddMessage("Зайцу не хватило ингредиентов");
                    }
                }
                else if (randomPercent <= 66)
                {
                    // Bad-result band: the same recipes in the same order, but each one produces
                    // SandwichBad.
                    if (rs.HasResource(ResourceStorage.ResourceType.Bread)
                        && rs.HasResource(ResourceStorage.ResourceType.Sausage)
                        && rs.HasResource(ResourceStorage.ResourceType.Cheese))
                    {
                        rs.SpendResource(ResourceStorage.ResourceType.Bread, 1);
                        rs.SpendResource(ResourceStorage.ResourceType.Sausage, 1);
                        rs.SpendResource(ResourceStorage.ResourceType.Cheese, 1);
                        rs.AddResource(ResourceStorage.ResourceType.SandwichBad);
                    }
                    else if (rs.HasResource(ResourceStorage.ResourceType.Bread)
                             && rs.HasResource(ResourceStorage.ResourceType.Butter)
                             && rs.HasResource(ResourceStorage.ResourceType.Roe))
                    {
                        rs.SpendResource(ResourceStorage.ResourceType.Bread, 1);
                        rs.SpendResource(ResourceStorage.ResourceType.Butter, 1);
                        rs.SpendResource(ResourceStorage.ResourceType.Roe, 1);
                        rs.AddResource(ResourceStorage.ResourceType.SandwichBad);
                    }
                    else if (rs.HasResource(ResourceStorage.ResourceType.Bread)
                             && rs.HasResource(ResourceStorage.ResourceType.Butter)
                             && rs.HasResource(ResourceStorage.ResourceType.Shprot))
                    {
                        rs.SpendResource(ResourceStorage.ResourceType.Bread, 1);
                        rs.SpendResource(ResourceStorage.ResourceType.Butter, 1);
                        rs.SpendResource(ResourceStorage.ResourceType.Shprot, 1);
                        rs.AddResource(ResourceStorage.ResourceType.SandwichBad);
                    }
                    else
                    {
                        UI_MessageSystem.Instance.AddMessage("Зайцу не хватило ингредиентов");
                    }
                }
                else
                {
                    // Loss band: the first available recipe's ingredients are spent and nothing is
                    // added.
                    if (rs.HasResource(ResourceStorage.ResourceType.Bread)
                        && rs.HasResource(ResourceStorage.ResourceType.Sausage)
                        && rs.HasResource(ResourceStorage.ResourceType.Cheese))
                    {
                        rs.SpendResource(ResourceStorage.ResourceType.Bread, 1);
                        rs.SpendResource(ResourceStorage.ResourceType.Sausage, 1);
                        rs.SpendResource(ResourceStorage.ResourceType.Cheese, 1);
                    }
                    else if (rs.HasResource(ResourceStorage.ResourceType.Bread)
                             && rs.HasResource(ResourceStorage.ResourceType.Butter)
                             && rs.HasResource(ResourceStorage.ResourceType.Roe))
                    {
                        rs.SpendResource(ResourceStorage.ResourceType.Bread, 1);
                        rs.SpendResource(ResourceStorage.ResourceType.Butter, 1);
                        rs.SpendResource(ResourceStorage.ResourceType.Roe, 1);
                    }
                    else if (rs.HasResource(ResourceStorage.ResourceType.Bread)
                             && rs.HasResource(ResourceStorage.ResourceType.Butter)
                             && rs.HasResource(ResourceStorage.ResourceType.Shprot))
                    {
                        rs.SpendResource(ResourceStorage.ResourceType.Bread, 1);
                        rs.SpendResource(ResourceStorage.ResourceType.Butter, 1);
                        rs.SpendResource(ResourceStorage.ResourceType.Shprot, 1);
                    }

                    // Posted even when no recipe was available and nothing was spent.
                    UI_MessageSystem.Instance.AddMessage("Заяц напортачил с ингредиентами (потерял или съел)");
                    
                }
                
                // Waits one frame before the loop re-checks currentRabbit; the pace is set by the
                // wait at the top of the loop.
                yield return null;
            }
        }

        public override void StopTask(RabbitBrain rabbit)
        {
            // The coroutine is stopped before the base call, so no further round runs once the
            // task ends.
            StopCoroutine(currentCoroutine);
            Debug.Log("Мы остановили зайца от длеания бутеров");
            base.StopTask(rabbit);
            isBusy = false;
        }

        public bool CanAccept(IDraggable draggable)
        {
            // Accepts only a Pot or a RabbitBrain; any other draggable is refused.
            return draggable is Pot || draggable is RabbitBrain;
        }

        public void Accept(IDraggable draggable)
        {
            Debug.Log("Поставили набираться что-то!");

            if (draggable is Pot pot)
            {
                // Placing a Pot does not mark the place busy, so a rabbit can still start work
                // here.
                pot.UpdatePosition(Pot.PotPosition.Table);
                Debug.Log("Поставили в на стол");
            }

            // Если заяц на месте
            if (draggable is RabbitBrain r)
            {
                // A rabbit dropped while another is working here is ignored and gets no task.
                if(isBusy) return;
                
                // The rabbit gets the stand point and a reference to this task before StartTask
                // begins the cooking loop.
                r.SetRabbitTaskPoint(StandPoint);
                r.currentTask = this;
                StartTask(r);
            }
        }
    }
}
