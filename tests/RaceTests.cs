using UnityEngine;
using Xunit;

public class RaceTests
{
	[Fact]
	public void First_race_of_a_run_goes_to_the_main_menu_once()
	{
		Assert.Equal((0, 12), (Host.started, Host.afterFirstFrame));
		Host.Load("level1");
		Host.Run("frames 1");
		Assert.Equal(0, Application.loadedLevel);
	}
}
