using Xunit;

public class SavingTests : GameTest
{
    [Fact]
    public void LevelAndScoreAreReadBack()
    {
        SaveLoad.SaveGameLevel(4);
        SaveLoad.SaveGameScore(12);

        Assert.Equal(4, SaveLoad.LoadGameLevel());
        Assert.Equal(12, SaveLoad.LoadGameScore());
    }
}
