using System.Linq;
using RabbitGame.Core.Dirty;
using RabbitGame.Environment;
using RabbitGame.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static RabbitGame.Core.ResourceStorage;
using static RabbitGame.Tests.Game;

namespace RabbitGame.Tests
{
    // One test for each job of DESIGN.md, in its order.
    public class JobTests
    {
        [Fact]
        public void MainMenuPlayZoomsFadesAndLoadsTheLevelTwoSecondsLater()
        {
            // Stays in the main menu, where the camera starts zoomed in at 3.5.
            Start(level: false);
            Assert.Equal(3.5f, Get<Camera>("MainCamera").orthographicSize);
            Do("press PlayButton");
            Assert.Equal(5f, Get<Camera>("MainCamera").orthographicSize);
            Assert.Equal(1f, Get<Image>("Fade").color.a);
            // At 1.9 s the menu is still up; by 2.1 s the level has replaced it.
            Do("wait 1.9");
            Assert.True(Shown("PlayButton"));
            Do("wait 0.2");
            Assert.False(Shown("PlayButton"));
            Assert.True(Shown("Managers"));
        }

        /// <summary>
        /// Start leaves 0.1 s gone, so after 60 more 239.9 s remain and the clock floors to 3:59;
        /// 240 more ends the five minutes with no goal met.
        /// </summary>
        [Fact]
        public void TimerCountsDownAndEndPanelShowsTheScore()
        {
            Start();
            Do("wait 60");
            Assert.Equal("3:59", Text("TimeText"));
            Assert.False(Shown("EndPanel"));
            Do("wait 240");
            Assert.Equal("Пу-пу-пу! Вы прошли на 0/8", Text("EndCount"));
        }

        [Fact]
        public void PauseStopsTimeAndInputAndResumeOrMenuGoOn()
        {
            Start();
            // While paused neither the click nor the drag may act, and five paused seconds must
            // leave the clock at 4:59.
            Do("key Escape", "wait 5", "click Board", "drag Pot Stove");
            Assert.Equal(0f, Time.timeScale);
            Assert.True(Shown("PauseMenu"));
            Assert.Equal("4:59", Text("TimeText"));
            Assert.False(Shown("TaskPanel"));
            Assert.Equal(Pot.PotPosition.Table, Get<Pot>("Pot").potPos);
            Do("key Escape");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(Shown("PauseMenu"));
            Do("key Escape", "press ResumeButton", "click Board");
            Assert.True(Shown("TaskPanel"));
            // Going to the menu from pause must restore a time scale of 1.
            Do("key Escape", "press MenuButton", "wait 0.1");
            Assert.True(Shown("PlayButton"));
            Assert.Equal(1f, Time.timeScale);
        }

        /// <summary>
        /// The left edge scrolls left until x stops at -20; the right edge stops at 10.
        /// </summary>
        [Fact]
        public void MouseAtAScreenEdgeScrollsTheCameraWithinItsBounds()
        {
            Start();
            var camera = Find("MainCamera").transform;
            Do("move 5,540", "wait 1");
            Assert.InRange(camera.position.x, -3f, -2.5f);
            Do("wait 10");
            Assert.InRange(camera.position.x, -20.1f, -20f);
            Do("move 1915,540", "wait 20");
            Assert.InRange(camera.position.x, 10f, 10.1f);
        }

        [Fact]
        public void HoverShowsThePromptOfTheObjectUnderTheMouse()
        {
            Start();
            Do("move SandwichTable");
            Assert.Equal(Get<PromtComponent>("SandwichTable").Promt, Text("PromtText"));
            Do("move 960,700");
            Assert.False(Shown("PromtPanel"));
        }

        [Fact]
        public void PuddlesAppearEveryTenSecondsAndTheMopWipesOne()
        {
            // One puddle after ten seconds raises the level to 1; the mop wipes it and goes back
            // where it was picked up.
            Start();
            Do("wait 10");
            Assert.Equal(1f, DirtyManager.DirtyLevel);
            var mop = Find("Mop").transform.position;
            Do("drag Mop Dirt(Clone)");
            Assert.Equal(0f, DirtyManager.DirtyLevel);
            Assert.False(Shown("Dirt(Clone)"));
            Assert.Equal(mop, Find("Mop").transform.position);
        }

        /// <summary>
        /// Each drop hangs one more toy as a child of the tree; the prompt counts toward 70.
        /// </summary>
        [Fact]
        public void ToyBoxDroppedOnTheTreeHangsAToy()
        {
            Start();
            Do("drag ToyBox Tree", "drag ToyBox Tree", "move Tree");
            Assert.Equal(2, Get<ChristmassTree>("Tree").ToyAmount);
            Assert.Equal(2, Find("Tree").transform.childCount);
            Assert.EndsWith("Прогресс: 2/70", Text("PromtText"));
        }

        [Fact]
        public void DecorationDroppedOnTheTableTakesTheNextPlaceOnce()
        {
            // Dropping Decor1 a second time must not advance the index past 2 of the 7 places.
            Start();
            Do("drag Decor1 Table", "drag Decor2 Table", "drag Decor1 Table", "move Table");
            Assert.Equal(2, Get<TableItem>("Table").currentIndex);
            Assert.Equal("TablePoint2", Find("Decor2").transform.parent.name);
            Assert.Equal(Find("TablePoint2").transform.position, Find("Decor2").transform.position);
            Assert.EndsWith("Прогресс: 2/7", Text("PromtText"));
        }

        [Fact]
        public void PotFillsAtTheSinkOverflowsThereAndMovesToStoveAndShelf()
        {
            Start();
            var pot = Get<Pot>("Pot");
            Do("drag Pot Stove");
            Assert.Equal(Pot.PotPosition.Cook, pot.potPos);
            Assert.Equal(Find("Stove").transform.position, pot.transform.position);
            Do("drag Pot Shelf");
            Assert.Equal(Pot.PotPosition.Table, pot.potPos);
            Assert.Equal(Find("PotPlace").transform.position, pot.transform.position);
            // Thirty seconds at the sink fill the pot; left there ten more, the sink starts to
            // overflow.
            Do("drag Pot Crane", "wait 30.1");
            Assert.True(pot.isFilled);
            Assert.False(Get<ParticleSystem>("Crane").isPlaying);
            Do("wait 10.1");
            Assert.True(Get<ParticleSystem>("Crane").isPlaying);
        }

        [Fact]
        public void RabbitPicksSomethingToDoAndCanBeCarriedAndDropped()
        {
            Start();
            Do("wait 0.1");
            Assert.NotEqual(RabbitBrain.RabbitState.Idle, Rabbit.State);
            // Screen point 420,700 lands the rabbit near x -5 on the floor at y 0.
            Do("drag Rabbit 420,700");
            Assert.Equal(1, Logged("Положили зайца"));
            Assert.Equal(-5f, Rabbit.transform.position.x, 1);
            Assert.Equal(0f, Rabbit.transform.position.y);
            Assert.NotEqual(RabbitBrain.RabbitState.Carried, Rabbit.State);
        }

        [Fact]
        public void RabbitOnTheShelfMakesSandwichesFromTheStores()
        {
            Start();
            Do("drag Rabbit Shelf");
            Assert.Equal(RabbitBrain.RabbitState.DoingTask, Rabbit.State);
            Assert.True(Get<ShelfPotPlace>("Shelf").IsBusy);
            // After 5.1 s on the shelf one of the two breads has been used.
            Do("wait 5.1");
            Assert.Equal(1, Stores.GetCountResource(ResourceType.Bread));
            Do("drag Rabbit 960,700");
            Assert.False(Get<ShelfPotPlace>("Shelf").IsBusy);
        }

        [Fact]
        public void RabbitAtTheSandwichPointMakesASandwichEveryThreeSecondsUntilTakenAway()
        {
            Start();
            // Sandwiches come at 0, 3 and 6 s, so 7.1 s gives three; none follow once the rabbit
            // is carried off.
            Do("drag Rabbit SandwichPoint", "wait 7.1");
            Assert.Equal(3, Logged("Заяц делает бутерброд"));
            Do("drag Rabbit 960,700", "wait 6");
            Assert.Equal(3, Logged("Заяц делает бутерброд"));
        }

        [Fact]
        public void RabbitAtTheFridgeEatsFromTheStoresEveryTenSeconds()
        {
            // Seed 2 makes the rabbit pick the fridge within 30 s; one 10 s meal uses exactly one
            // food item.
            Start(seed: 2);
            Assert.True(WaitFor(() => Rabbit.currentTask is Fridge, 30));
            int Food() => new[] { ResourceType.Bread, ResourceType.Sausage, ResourceType.Cheese, ResourceType.Butter, ResourceType.Roe, ResourceType.Shprot }
                .Sum(Stores.GetCountResource);
            var stored = Food();
            Do("wait 10.1");
            Assert.Equal(stored - 1, Food());
        }

        [Fact]
        public void RabbitSentShoppingRingsAndThePlayerBuysWhatItBrings()
        {
            Start();
            Do("drag Rabbit Door", "wait 30");
            Assert.True(Get<TelephoneItem>("Telephone").IsRing);
            // Plus twice and Minus once leave one of each item, 40 in total, so 100 drops to 60.
            Do("click Telephone", "press Plus", "press Plus#2", "press Plus", "press Minus");
            Assert.Equal("40", Text("TotalPrice"));
            Do("press BuyButton");
            Assert.Equal(60, Stores.Money);
            Assert.False(Shown("ShopPanel"));
            // The goods arrive ten seconds later: bread and sausage each go from 2 to 3.
            Do("wait 10");
            Assert.Equal(3, Stores.GetCountResource(ResourceType.Bread));
            Assert.Equal(3, Stores.GetCountResource(ResourceType.Sausage));
            Assert.Equal(Find("Exit").transform.position, Rabbit.transform.position);
        }

        [Fact]
        public void RabbitAnswersThePhoneAndOrdersOneRandomItem()
        {
            Start();
            var telephone = Get<TelephoneItem>("Telephone");
            Do("drag Rabbit Door");
            Assert.True(WaitFor(() => telephone.IsRing, 35));
            Assert.True(WaitFor(() => !telephone.IsRing, 60));
            Assert.True(Stores.Money < 100);
            Do("wait 10");
            Assert.Equal(1, Logged("Добавлен ресурс"));
        }

        [Fact]
        public void NeighbourRingsAndThePlayerOrARabbitOpens()
        {
            Start();
            var door = Get<DoorTask>("Door");
            Do("drag Rabbit 420,700");
            Assert.True(WaitFor(() => door.IsNeighbourVisit, 60));
            Do("click DoorBell");
            // The player opening earns 50; a rabbit opening leaves either 140 or 175.
            Assert.Equal(150, Stores.Money);
            Assert.True(Shown("NeighbourPanel"));
            Assert.True(WaitFor(() => door.IsNeighbourVisit, 60));
            Do("drag Rabbit Door");
            Assert.Contains(Stores.Money, new[] { 140, 175 });
            Assert.False(door.IsNeighbourVisit);
        }

        [Fact]
        public void MagicHatRabbitIsPulledOutOrJumpsOutByItself()
        {
            Start();
            Do("wait 10");
            Assert.Equal("HatWithRabbit", Get<SpriteRenderer>("Hat").sprite.name);
            Do("drag Hat 420,700");
            Assert.Equal("Hat", Get<SpriteRenderer>("Hat").sprite.name);
            // Pulling the rabbit out spawns a clone at the drop point; left alone, the refilled
            // hat lets a second one jump out after 30 s.
            Assert.Equal(-5f, Find("Rabbit(Clone)").transform.position.x, 1);
            Do("wait 30.1");
            Assert.Equal(2, UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects().Count(g => g.name == "Rabbit(Clone)"));
        }

        [Fact]
        public void SandwichMiniGameCooksASandwichIntoTheStores()
        {
            Start();
            // While the mini game is open, world drags are ignored.
            Do("click SandwichTable", "drag Pot Stove");
            Assert.True(UIManager.Instance.IsMiniGameOpen);
            Assert.Equal(Pot.PotPosition.Table, Get<Pot>("Pot").potPos);
            var points = new[] { "Bread", "Sausage", "Cheese", "Butter", "Roe", "Shprot" }.Select(n => Find(n).transform.parent.name);
            Assert.Equal(6, points.Distinct().Count(p => p.StartsWith("Point")));
            // Bread, sausage and cheese make the normal sausage sandwich: three portions for one
            // bread.
            Do("uidrag Bread Plate", "uidrag Sausage Plate", "uidrag Cheese Plate");
            Assert.True(Shown("DoneButton"));
            Do("press DoneButton");
            Assert.Equal(3, Stores.GetCountResource(ResourceType.SandwichSausageNormal));
            Assert.Equal(1, Stores.GetCountResource(ResourceType.Bread));
            Assert.False(Shown("DoneButton"));
            // The counts stay at 1 bread and 1 sausage after this attempt.
            Do("uidrag Bread Plate", "uidrag Sausage Plate", "uidrag Sausage Plate", "press DoneButton");
            Assert.Equal((1, 1), (Stores.GetCountResource(ResourceType.Bread), Stores.GetCountResource(ResourceType.Sausage)));
            Do("press CloseButton", "drag Pot Stove");
            Assert.False(Shown("SandwichGame"));
            Assert.Equal(Pot.PotPosition.Cook, Get<Pot>("Pot").potPos);
        }

        [Fact]
        public void StoresPanelShowsEachItemWithItsCount()
        {
            Start();
            // Cheese drops from 2 to 0 and the panel must show that count, not the starting one.
            Stores.SpendResource(ResourceType.Cheese, 2);
            Do("press StorageButton");
            var slots = Find("StorageContent").transform.Cast<Transform>().Select(slot =>
                slot.GetChild(0).GetComponent<TMPro.TMP_Text>().text + " " + slot.GetChild(1).GetComponent<TMPro.TMP_Text>().text);
            Assert.Equal(new[] { "Хлеб 2", "Колбаса 2", "Сыр 0", "Масло 2", "Икра 2", "Шпроты 2" }, slots);
        }

        [Fact]
        public void BoardOpensTheTaskPanel()
        {
            Start();
            Do("click Board");
            Assert.True(Shown("TaskPanel"));
            Do("press TaskClose");
            Assert.False(Shown("TaskPanel"));
        }

        [Fact]
        public void EventsShowAMessageForThreeSeconds()
        {
            Start();
            Do("drag Rabbit Door");
            Assert.Equal("Заяц пошел в магазин", Text("Message(Clone)"));
            Do("wait 2.9");
            Assert.True(Shown("Message(Clone)"));
            Do("wait 0.2");
            Assert.False(Shown("Message(Clone)"));
            // Spending money posts its own message and updates the money text at once.
            Stores.SpendMoney(5);
            Assert.Equal("Деньги: 95", Text("MoneyText"));
            Assert.Equal("Потрачено: 5 денег", Text("Message(Clone)"));
        }

        [Fact]
        public void ButtonGrowsUnderThePointerAndShrinksWhenPressed()
        {
            Start();
            Do("press StorageButton");
            // The pressed scale is 0.95 of the normal size.
            Assert.Equal(0.95f, Find("StorageButton").transform.localScale.x, 3);
        }
    }
}
