/*
 * Drives the inventory through typed commands: pick-ups are collected, Jump opens the inventory
 * and freezes the player, and clicking a picture switches the weapon or spends a health pack, a
 * potion or the shield. The checks read the player and the inventory data afterwards. Potion buffs
 * run for ten seconds each with their own icon, and overlapping buffs end on their own timers, not
 * each other's.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InventoryTests : Play
{
    static string Text(string name) => Obj(name).GetComponent<Text>().text;

    [Fact]
    public void JumpOpensTheInventoryFrozenAndShowingWhatWasCollected()
    {
        Run("scene Main");
        Collect("Bazooka", "Health");
        Run("press Jump", "wait 0.1");
        Assert.True(Player.frozen);
        Assert.NotNull(Obj("Bazooka-Pic"));
        Assert.Null(Obj("Pistol-Pic"));
        // Weapon3 shows ??? because only the bazooka was collected; Item1 shows the health pack
        // with its count.
        Assert.Equal(("Panzerfaust", "???", "Erste Hilfe Kit\n1x"), (Text("Weapon2"), Text("Weapon3"), Text("Item1")));

        Run("move 1 0", "wait 0.5", "fire 1");
        // Half a second of moving right leaves x at 0 and a second of firing spawns no bullet,
        // since the open inventory freezes the player.
        Assert.Equal(0f, Obj("Player").transform.position.x);
        Assert.Equal(0, Active<PlayerBullet>());

        Run("move 0 0", "press Jump");
        Assert.Null(Obj("Inventory"));
        Assert.False(Player.frozen);
        Run("fire 0.1");
        Assert.Equal(1, Active<PlayerBullet>());
    }

    [Fact]
    public void ClickingAWeaponSwitchesToIt()
    {
        Run("scene Main");
        Collect("Bazooka");
        UseInInventory("Bazooka");
        Run("wait 0.1");
        // The bazooka sets damage 100 and a fire rate of 1.
        Assert.Equal((100, 1f), (Player.weaponDamage, Obj("Player").GetComponent<WeaponAim>().GetFirerate()));
        Assert.NotNull(Obj("Bazooka"));
        Assert.Null(Obj("AK"));
    }

    [Fact]
    public void AHealthPackHealsButIsNotSpentAtFullHealth()
    {
        Run("scene Main");
        Collect("Health", "Health+");
        UseInInventory("Health");
        // At full health the click leaves the one collected pack unspent.
        Assert.Equal(1, Data.healthPacks);

        Run("touch Enemy Player");
        UseInInventory("Health");
        // The enemy's hit takes health from 10 to 8; the pack brings it back to 10 and is spent.
        Assert.Equal((10, 0), (Player.currentHealth, Data.healthPacks));

        UseInInventory("Health+");
        // Health+ raises the maximum from 10 to 15, fills current health to it and stores the new
        // maximum in the inventory data.
        Assert.Equal((15, 15, 15), (Player.maxHealth, Player.currentHealth, Data.playerMaxHealth));
    }

    [Fact]
    public void EachPotionStartsItsBuffWithItsIconUntilTheDurationEnds()
    {
        Run("scene Main");
        Collect("Attack", "Attackspeed", "Speed", "InvinciblePotion");
        // With two boosts on hand, the second Attack click leaves one: while the boost runs it is
        // not spent, and damage stays 50 rather than stacking.
        Data.attackBoosts = 2;
        UseInInventory("Attack", "AttackSpeed", "SpeedBoost", "Invincible", "Attack");
        Run("touch Enemy Player");
        // Damage doubles from 25 to 50, fire rate drops from 0.3 to 0.1, move speed doubles to 10,
        // and invincibility keeps health at 10.
        Assert.Equal((50, 0.1f, 10f, 10), (Player.weaponDamage, Player.firerate, Field<float>(Obj("Player").GetComponent<MovingPlayer>(), "moveSpeed"), Player.currentHealth));
        Assert.Equal(1, Data.attackBoosts);
        Assert.NotNull(Obj("AttackBoostIcon"));
        Assert.NotNull(Obj("AttackSpeedIcon"));
        Assert.NotNull(Obj("InvincibleIcon"));

        Run("wait 10", "touch Enemy Player");
        // After ten seconds every value is back and the touch costs 2 health again.
        Assert.Equal((25, 0.3f, 5f, 8), (Player.weaponDamage, Player.firerate, Field<float>(Obj("Player").GetComponent<MovingPlayer>(), "moveSpeed"), Player.currentHealth));
        Assert.Null(Obj("AttackBoostIcon"));
        Assert.Null(Obj("InvincibleIcon"));
    }

    [Fact]
    public void OverlappingBuffsDoNotCutEachOtherShort()
    {
        Run("scene Main");
        Collect("Attack", "Attackspeed", "InvinciblePotion");
        Run("touch Enemy Player");
        UseInInventory("AttackSpeed", "Invincible");
        Run("wait 1.1", "touch Enemy Player");
        // The touch after the potion leaves health at 8, the value from the first hit, so
        // invincibility holds.
        Assert.Equal(8, Player.currentHealth);

        Run("wait 4");
        UseInInventory("Attack");
        Run("wait 5.5");
        // About 10.6 seconds after the attack speed potion its buff has ended at 0.3, while the
        // attack boost used 5.5 seconds ago still gives 50.
        Assert.Equal((50, 0.3f), (Player.weaponDamage, Player.firerate));
    }

    [Fact]
    public void AnInventoryPlacedInactiveInTheFirstSceneStillOpens()
    {
        // The level's Inventory is hidden by now, as if placed inactive, when new data wakes.
        Run("scene Main");
        Object.Destroy(Obj("InventoryData"));
        Scenes.Add<InventoryDatabase>(new GameObject("InventoryData"));
        Run("wait 0.1", "press Jump");
        Assert.NotNull(Obj("Inventory"));
        Assert.True(Player.frozen);
    }

    [Fact]
    public void TheShieldTakesHitsBreaksAndIsBackAfterFifteenSeconds()
    {
        Run("scene Main");
        Collect("Shield");
        UseInInventory("Shield");
        Assert.NotNull(Obj("EnergyShield"));

        Run("touch Enemy Player", "wait 1.1", "touch Enemy Player", "wait 1.1");
        Assert.NotNull(Obj("EnergyShield"));
        Run("touch Enemy Player");
        Assert.Null(Obj("EnergyShield"));
        // The breaking hit leaves health at 10, and the very next touch still hurts, so the broken
        // shield starts no invincible time.
        Assert.Equal(10, Player.currentHealth);
        Run("touch Enemy Player");
        Assert.Equal(8, Player.currentHealth);

        Run("press Jump", "hover Shield-Pic", "click");
        // Clicking the broken shield shows its remaining recharge time in the description and does
        // not raise it.
        Assert.Equal("Schild ist wieder in 14 Sekunden aufgeladen.", Text("Description"));
        // The inventory is still open from the Jump above, so after fifteen seconds the click
        // raises the shield again.
        Run("wait 15", "click");
        Assert.NotNull(Obj("EnergyShield"));
    }
}
