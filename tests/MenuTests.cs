using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void M1_SplashKeepsMusicAndOpensMainMenuAfterTwoSeconds()
	{
		Time.timeScale = 0;
		Load("PlugIn", () => { Obj("MM", typeof(AudioSource)); Add<Plugin_Script>(Obj("Splash")); });
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Logged("logScreen PlugIn Menu"));
		Engine.Run(1.9f);
		Assert.Equal("PlugIn", Application.loadedLevelName);
		Engine.Run(0.2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("MM"));
		Assert.Null(GameObject.Find("Splash"));
	}
}
