using UnityEngine;
using Xunit;

public class PlayerTests : Play
{
    [Fact]
    public void MovesWithTheAxesAndFiresTowardTheSideFaced()
    {
        Run("scene Main", "move -1 0", "wait 1", "move 0 0");
        Assert.True(Obj("Player").transform.position.x < -4.5f);
        Assert.Equal("left", Field<string>(Obj("Player").GetComponent<WeaponAim>(), "side"));
    }
}
