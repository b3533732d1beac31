using Menu.constant;
using Menu.model;
using Xunit;

namespace Hellink.Tests
{
	public class StartTest : GameTest
	{
		[Fact]
		public void BootReachesTheMenuWithTheConfigLoaded()
		{
			BootToMenu();

			Assert.Equal(MenuStateEnum.Menu, HellinkCameras.State);
			Assert.True(HellinkCameras.MenuContextView.activeSelf);
			Assert.Equal(5, MainModel.ChapterCount);
			Assert.Equal(99999f, MainModel.Config.MinTimeG2);
		}
	}
}
