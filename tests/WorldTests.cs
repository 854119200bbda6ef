/*
 * Covers the level world: entering a room moves the camera and keeps its doors until its enemies
 * die, pick-ups fill the inventory data, the game still runs without that data, the shop sells
 * packs while coins and stock last, and a cable turns a puddle harmful for ten seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : Play
{
    [Fact]
    public void EnteringARoomMovesTheCameraAndClosesItsDoorsUntilItsEnemiesAreDead()
    {
        Run("scene Main", "touch Player Room", "wait 0.1");
        Vector3 camera = Obj("Main Camera").transform.position;
        // The camera moves to the room at x = 20 and keeps its z of -10.
        Assert.Equal((20f, 0f, -10f), (camera.x, camera.y, camera.z));
        Assert.NotNull(Obj("Door"));

        // One hit of 50 kills the enemy, whose health starts at 50.
        Obj("Enemy").GetComponent<EnemyController>().DamageEnemy(50);
        Run("wait 0.1");
        Assert.Null(Obj("Door"));
    }

    [Fact]
    public void PickUpsAddToTheInventoryDataAndAnUnknownItemIsStillUsedUp()
    {
        Run("scene Main");
        Collect("Pistol", "Health", "InvinciblePotion");
        Assert.True(Data.isPistolCollected);
        Assert.Equal((1, 1), (Data.healthPacks, Data.invinciblePotions));
        Assert.Null(Obj("HealthPickUp"));

        // The pick-up now names an item it does not know; it is still used up and counts no speed
        // boost.
        Scenes.Set(Obj("SpeedPickUp").GetComponent<PickUp>(), "itemToCollect", "Coin");
        Collect("Speed");
        Assert.Null(Obj("SpeedPickUp"));
        Assert.Equal(0, Data.speedBoosts);
    }

    [Fact]
    public void WithoutInventoryDataPickUpsAreUsedUpNothingIsSoldAndDeathStillEndsTheGame()
    {
        Run("scene Main");
        Object.Destroy(Obj("InventoryData"));
        Collect("Bazooka");
        Assert.Null(Obj("BazookaPickUp"));
        Run("touch Player Shop", "key E");
        // With no inventory data the shop sells nothing and the 50 coins stay.
        Assert.Equal(50, LevelManager.instance.currentCoins);

        for (int i = 0; i < 5; i++) Run("touch Enemy Player", "wait 1.1");
        Assert.Equal("LoseScreen", Scene);
    }

    [Fact]
    public void TheShopSellsWithEnoughCoinsUntilSoldOut()
    {
        Run("scene Main", "touch Player Shop", "key E");
        // One pack costs 20, taking coins from 50 to 30, and its display Pack2 is removed.
        Assert.Equal((30, "30", 1), (LevelManager.instance.currentCoins, Obj("CoinText").GetComponent<Text>().text, Data.healthPacks));
        Assert.Null(Obj("Pack2"));
        Assert.NotNull(Obj("BuyText"));

        Run("key E");
        Assert.Equal("Sold out", Obj("CostText").GetComponent<Text>().text);
        Assert.Null(Obj("BuyText"));
        Run("key E");
        // The second buy takes coins from 30 to 10 and sells out the shop, so the third E buys
        // nothing.
        Assert.Equal(10, LevelManager.instance.currentCoins);
    }

    [Fact]
    public void TooFewCoinsBuyNothing()
    {
        Run("scene Main");
        // 19 is one coin short of the price of 20.
        LevelManager.instance.currentCoins = 19;
        Run("touch Player Shop", "key E");
        Assert.Equal((19, 0), (LevelManager.instance.currentCoins, Data.healthPacks));
        Assert.NotNull(Obj("Pack2"));
    }

    [Fact]
    public void ACableElectrifiesAPuddleThatHurtsThePlayerUntilItFades()
    {
        Run("scene Main", "touch Player Puddle");
        // A plain puddle does no harm.
        Assert.Equal(10, Player.currentHealth);

        Run("touch Cable Puddle", "touch Player Puddle");
        // Once the cable has touched it, the puddle costs 2 health and shows its electrified
        // sprite.
        Assert.Equal(8, Player.currentHealth);
        Assert.Equal("electrical puddle", Obj("Puddle").GetComponent<SpriteRenderer>().sprite.name);

        Run("wait 10", "touch Player Puddle");
        Assert.Equal(8, Player.currentHealth);
        // After ten seconds the puddle is plain again and the touch leaves health at 8.
        Assert.Equal("puddle", Obj("Puddle").GetComponent<SpriteRenderer>().sprite.name);
    }
}
