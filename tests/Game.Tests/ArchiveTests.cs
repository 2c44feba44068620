using TORVILOR;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ArchiveTests : GameTest
    {
        [Fact]
        public void DressChoiceSurvivesARelaunch()
        {
            GameProgressData data = MonoSingleton<GameProgressData>.Instance;
            Assert.Same(data, MonoSingleton<GameProgressData>.Instance);
            data.SetDress("Fdress", "dress_03");
            PlayerPrefs.Save();

            Relaunch();
            GameProgressData again = MonoSingleton<GameProgressData>.Instance;
            Assert.NotSame(data, again);
            Assert.Equal(string.Empty, again.QueryDress("Fdress"));
            again.InitGameData();
            Assert.Equal("dress_03", again.QueryDress("Fdress"));
        }
    }
}
