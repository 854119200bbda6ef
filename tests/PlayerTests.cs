/*
 * Covers the player's movement and aiming, firing at each weapon's rate toward the mouse, bullet
 * damage on enemies, the pistol's falling damage, the invincible time after a hit, and how death
 * loads the lose screen and wipes the inventory data.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : Play
{
    [Fact]
    public void MovesWithTheAxesAndFiresTowardTheSideFaced()
    {
        Run("scene Main", "move -1 0", "wait 1", "move 0 0");
        // At a speed of 5, one second of moving left ends near x = -5.
        Assert.InRange(Obj("Player").transform.position.x, -5.1f, -4.9f);

        Run("mouse 0 540", "fire 0.1");
        // With the mouse at the left edge of the screen, the left arm turns to face left while the
        // front bone stays pointing right.
        Assert.True(Obj("BoneLeft").transform.right.x < -0.99f);
        Assert.Equal(1f, Obj("BoneFront").transform.right.x, 3);
    }

    [Fact]
    public void FrozenPlayerNeitherMovesNorFires()
    {
        Run("scene Main");
        Player.frozen = true;
        Run("move 1 1", "wait 0.5", "fire 1");
        Assert.Equal(0f, Obj("Player").transform.position.x);
        Assert.Equal(0, Active<PlayerBullet>());
    }

    [Fact]
    public void HoldingTheMouseFiresTheWeaponsBulletAtItsRateTowardTheMouse()
    {
        Run("scene Main", "wait 0.5", "mouse 960 1080", "fire 1");
        // At a fire rate of 0.3, one second of holding fires at 0, 0.3, 0.6 and 0.9 seconds: four
        // bullets.
        Assert.Equal(4, Active<PlayerBullet>());
        // The mouse at the top middle sends the bullet upward.
        Assert.True(Obj("Bullet(Clone)").transform.position.y > 5f);

        Player.SetPlayerWeapon("Bazooka");
        Run("wait 1", "fire 1.9");
        // At a fire rate of 1, 1.9 seconds of holding fires at 0 and 1 second: two rockets.
        Assert.Equal(2, Resources.FindObjectsOfTypeAll<PlayerBullet>().Count(b => b.name == "Rocket(Clone)"));
    }

    [Fact]
    public void BulletsHurtAnEnemyUntilItDies()
    {
        Run("scene Main", "wait 0.5", "fire 0.4");
        Run("touch Bullet(Clone) Enemy");
        // One bullet of 25 leaves 25, so the enemy starts with 50 and the second bullet kills it.
        Assert.Equal(25, Field<int>(Obj("Enemy").GetComponent<EnemyController>(), "health"));
        Run("touch Bullet(Clone) Enemy");
        Assert.Null(Obj("Enemy"));
    }

    [Fact]
    public void PistolDamageFallsWithTime()
    {
        Run("scene Main");
        Player.SetPlayerWeapon("Pistol");
        Run("wait 0.5", "fire 0.1");
        PlayerBullet bullet = Obj("PistolBullet(Clone)").GetComponent<PlayerBullet>();
        Assert.InRange(bullet.damageToGive, 50, 55);
        Run("wait 1");
        // One second later the damage has fallen by somewhere between 15 and 25.
        Assert.InRange(bullet.damageToGive, 30, 35);
    }

    [Fact]
    public void AnEnemyHurtsThePlayerWhoIsThenInvincibleForAWhile()
    {
        Run("scene Main", "touch Enemy Player");
        Assert.Equal(8, Player.currentHealth);
        Run("touch Enemy Player");
        // The hit right after the first is ignored; one second later a hit costs 2 again.
        Assert.Equal(8, Player.currentHealth);
        Run("wait 1", "touch Enemy Player");
        Assert.Equal(6, Player.currentHealth);
    }

    [Fact]
    public void DeathLoadsTheLoseScreenAndWipesTheInventoryData()
    {
        Run("scene Main");
        Collect("Bazooka");
        // Five hits of 2 take health from 10 to 0, and each 1.1-second wait outlasts the
        // invincible time.
        for (int i = 0; i < 5; i++) Run("touch Enemy Player", "wait 1.1");
        Assert.Equal("LoseScreen", Scene);
        Assert.False(Data.isBazookaCollected);
    }
}
