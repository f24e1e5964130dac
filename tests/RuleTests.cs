/*
 * Exercises game rules by script: each test calls Start, drives the scene with Do commands such as
 * drag, click, press, uidrag and wait, then checks results through Stores, Shown, Text, Get and
 * Logged.
 */
using RabbitGame.Environment;
using Xunit;
using static RabbitGame.Core.ResourceStorage;
using static RabbitGame.Tests.Game;

namespace RabbitGame.Tests
{
    // The rules and error paths that the jobs rest on.
    public class RuleTests
    {
        [Fact]
        public void StoresRefuseToSpendWhatTheyLack()
        {
            Start();
            // Stores hold 2 Bread and 100 money here, so asking for 3 and 101 must fail.
            Assert.False(Stores.SpendResource(ResourceType.Bread, 3));
            Assert.False(Stores.SpendMoney(101));
            // A refused spend leaves both counts unchanged.
            Assert.Equal(2, Stores.GetCountResource(ResourceType.Bread));
            Assert.Equal(100, Stores.Money);
            // Spending exactly the held amount succeeds and leaves none.
            Assert.True(Stores.SpendResource(ResourceType.Bread, 2));
            Assert.False(Stores.HasResource(ResourceType.Bread));
        }

        /// <summary>
        /// Each case expects a higher score out of 8 as decorating and mopping are added.
        /// </summary>
        [Theory]
        [InlineData(false, false, "Ну, ты старался! Вы прошли на 4/8")]
        [InlineData(false, true, "Неплохо! Вы прошли на 5/8")]
        [InlineData(true, true, "Идеально! Вы прошли на 7/8")]
        public void EndScoreCountsEachGoalReached(bool decorate, bool mop, string expected)
        {
            Start();
            // Five of each of the three normal sandwiches are stocked in every case, so even the
            // case with neither decorating nor mopping expects 4/8.
            foreach (var sandwich in new[] { ResourceType.SandwichSausageNormal, ResourceType.SandwichRoeNormal, ResourceType.SandwichShprotNormal })
                Stores.AddResource(sandwich, 5);
            // The decorate flag sits in both loop conditions, so the loops run only when
            // decorating.
            for (int i = 1; decorate && i <= 7; i++)
                Do($"drag Decor{i} Table");
            for (int i = 0; decorate && i < 70; i++)
                Do("drag ToyBox Tree");
            // Thirty waits of 10 give 300 seconds; with mop set, each visible Dirt(Clone) is
            // mopped until none shows.
            for (int i = 0; i < 30; i++)
            {
                Do("wait 10");
                while (mop && Shown("Dirt(Clone)"))
                    Do("drag Mop Dirt(Clone)");
            }
            Assert.Equal(expected, Text("EndCount"));
        }

        [Fact]
        public void SandwichStartsWithBreadTakesThreeAndItsRecipeDecidesGoodOrBad()
        {
            Start();
            // Sausage placed before Bread must add no ingredient slot.
            Do("click SandwichTable", "uidrag Sausage Plate");
            Assert.False(Shown("Ing1"));
            Do("uidrag Bread Plate", "uidrag Cheese Plate", "uidrag Sausage Plate", "uidrag Butter Plate");
            // The third slot holds Sausage, not the later Butter.
            Assert.Equal("Sausage", Get<UnityEngine.UI.Image>("Ing3").sprite.name);
            Do("press DoneButton");
            Assert.Equal(3, Stores.GetCountResource(ResourceType.SandwichBad));
            Assert.Equal(2, Stores.GetCountResource(ResourceType.SandwichSausageNormal));
            Stores.SpendResource(ResourceType.Bread, 1);
            Do("press CloseButton", "click SandwichTable");
            Assert.False(Shown("Bread"));
        }

        [Fact]
        public void ShopRefusesAPurchaseBeyondTheMoney()
        {
            Start();
            Do("drag Rabbit Door", "wait 30", "click Telephone");
            // Eleven Plus presses push the order past the 100 money held.
            for (int i = 0; i < 11; i++)
                Do("press Plus");
            Do("press BuyButton");
            Assert.Equal(100, Stores.Money);
            Assert.True(Shown("ShopPanel"));
            Assert.Equal(1, Logged("Недостаточно денег!"));
        }

        [Fact]
        public void PotFillsOnlyLeftAtTheSinkAndFloodsOnlyLeftThereFilled()
        {
            Start();
            var pot = Get<Pot>("Pot");
            // Leaving the sink after 10 seconds must not fill the pot.
            Do("drag Pot Crane", "wait 10", "drag Pot Shelf", "wait 25");
            Assert.False(pot.isFilled);
            Do("drag Pot Crane", "wait 30.1");
            Assert.True(pot.isFilled);
            // A filled pot moved to the Stove leaves the Crane particles stopped.
            Do("drag Pot Stove", "wait 15");
            Assert.False(Get<UnityEngine.ParticleSystem>("Crane").isPlaying);
        }
    }
}
