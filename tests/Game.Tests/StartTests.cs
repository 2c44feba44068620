using Host;
using TORVILOR;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void BootReachesTheTitleAndCountsTheLaunches()
        {
            Boot.Start();
            Assert.True(Boot.RunUntilLoaded("P021"));
            Assert.False(LoadingScene.IsLoading);
            Player.Step();
            Assert.Null(Object.FindObjectOfType<LoadingScene>());
            Assert.NotNull(GameObject.Find("PBase").GetComponent<P021Scene>());
            Assert.Equal(1, GameProgressData.AppraiseStart);

            // What MainScene leaves once it has handled the first launch, saved by the next Save.
            GameProgressData.AppraiseStart = -2;
            PlayerPrefs.Save();
            Relaunch();
            Boot.Start();
            Assert.True(Boot.RunUntilLoaded("P021"));
            Assert.Equal(2, GameProgressData.AppraiseStart);
        }
    }
}
