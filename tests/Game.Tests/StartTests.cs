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
            BootToTitle();
            Assert.False(LoadingScene.IsLoading);
            Player.Step();
            Assert.Null(Object.FindObjectOfType<LoadingScene>());
            Assert.NotNull(GameObject.Find("PBase").GetComponent<P021Scene>());
            Assert.Equal(1, GameProgressData.AppraiseStart);

            // What MainScene leaves once it has handled the first launch stays until a bar fills.
            GameProgressData.AppraiseStart = -2;
            PlayerPrefs.Save();
            Relaunch();
            BootToTitle();
            Assert.Equal(-2, GameProgressData.AppraiseStart);
        }
    }
}
