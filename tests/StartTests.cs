/*
 * Starts a game, walks, honks and pauses, then checks that no exception was logged and the goose
 * moved forward.
 */
using Xunit;

public class StartTests : TestEngine
{
    [Fact]
    public void SceneStartsAndPlaysWithNoExceptionLogged()
    {
        StartGame();
        Play("stick 0 1", "frames 30", "press honk", "press pause", "frames 3");

        Assert.Equal(0, CountLines("Exception"));
        Assert.True(scene.goose.transform.position.z > 0.5f);
    }
}
