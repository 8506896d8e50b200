using UnityEngine;
using Xunit;

public class PlayTests
{
    [Fact]
    public void SamplePlaysFromTheStartScreenToTheWin()
    {
        Harness.Boot();
        Harness.Run(System.IO.File.ReadAllText(System.IO.Path.Combine(System.AppContext.BaseDirectory, "levels", "..", "play.txt")));
        Assert.Equal(gameModel.GameResult.gameWin, gameModel.instance.gameResult);
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(Application.persistentDataPath, "playerData.txt")));
        Assert.Empty(Engine.Exceptions);
    }
}
