/*
 * Plays the final boss fight, where each rocket or bullet that touches the washing machine raises
 * ShowHurtingOfWashmachine.Instance.State by one. The first test walks the three hurt looks, each
 * with a spill that shows and then clears within 1.1 seconds and leaves one more puddle, until the
 * fourth hit loads the win screen. The second shows that one hit worth all the health goes
 * straight to state 4 with no puddle.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests : Play
{
    /// <summary>
    /// Counts puddle components on boss puddle clones, inactive ones too, so the count includes
    /// puddles that are hidden.
    /// </summary>
    static int Puddles => Resources.FindObjectsOfTypeAll<Puddles>().Count(p => p.name == "BossPuddle(Clone)");

    [Fact]
    public void TheBossLooksWorseWithEachQuarterSpillsAndItsDeathLoadsTheWinScreen()
    {
        Run("scene Main");
        Collect("Bazooka");
        Run("scene FinalBossFight");
        UseInInventory("Bazooka");
        Run("mouse 960 1000", "wait 1", "fire 3.5");
        Assert.NotNull(Obj("green happy"));

        string[] looks = { "orange annoyed", "red angry", "dead glitch" };
        for (int i = 0; i < looks.Length; i++)
        {
            Run("touch Rocket(Clone) WashingMachine");
            Assert.NotNull(Obj(" water spilling out"));
            Run("wait 1.1");
            Assert.Equal(i + 1, ShowHurtingOfWashmachine.Instance.State);
            Assert.NotNull(Obj(looks[i]));
            Assert.Null(Obj(" water spilling out"));
            Assert.Equal(i + 1, Puddles);
        }

        Run("touch Rocket(Clone) WashingMachine");
        Assert.Equal(4, ShowHurtingOfWashmachine.Instance.State);
        Assert.Equal("WinScreen", Scene);
    }

    [Fact]
    public void OneHitOfAllItsHealthShowsTheDeadLookWithoutSpilling()
    {
        Run("scene FinalBossFight", "wait 0.5");
        // Damage is raised only while firing and set back to 25 before the hit, so the test passes
        // only if the bullet keeps the damage it was fired with.
        Player.weaponDamage = 1000;
        Run("fire 0.1");
        Player.weaponDamage = 25;
        Run("touch Bullet(Clone) WashingMachine");
        Assert.Equal(4, ShowHurtingOfWashmachine.Instance.State);
        Assert.Equal(0, Puddles);
        Assert.Equal("WinScreen", Scene);
    }
}
