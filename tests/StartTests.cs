/*
 * Checks that the default game scene, after its first frame, waits paused at time scale 0 on the
 * intro with fists both held and equipped.
 */
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void GameSceneStartsPausedForTheIntroWithFists()
    {
        Assert.Equal(GameState.Pause, Gc.playerData.gameState);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Gc.intro.activeSelf);
        Assert.True(InventoryBackpack.Instance.itemsDictionary[ItemType.Fists].count > 0);
        Assert.True(InventoryEquipped.Instance.itemsDictionary.ContainsKey(ItemType.Fists));
    }
}
