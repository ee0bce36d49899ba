/*
 * Checks the boot scripts: PreLogo loads scene 11 on its first frame, logoScreen plays the kept
 * menu theme unless muted and loads scene 1 after about 8.7 s, and loading removes the kept music
 * before loading scene 3. Parallel runs are turned off because the tests share static state.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BootTests
{
	public BootTests() => Host.Reset();

	[Fact]
	public void PreLogoLoadsTheLogoSceneOnItsFirstFrame()
	{
		new GameObject("PreLogo").AddComponent<PreLogo>();
		Host.Step();
		Assert.Equal(11, Application.loadedLevel);
	}

	[Fact]
	public void LogoScreenPlaysTheThemeAndLoadsTheMenuAfter8Point7Seconds()
	{
		new GameObject("logo").AddComponent<logoScreen>();
		Host.Step();
		var theme = GameObject.Find("bgmMainMenu");
		Assert.True(theme.audio.isPlaying);
		Host.Run(8.6f);
		// The 8.6 s and 8.8 s checks bracket the switch: still scene 0 just before it, scene 1
		// just after.
		Assert.Equal(0, Application.loadedLevel);
		Host.Run(0.2f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Null(GameObject.Find("logo"));
		// The theme object survives the load as the same instance, while the logo object does not.
		Assert.Same(theme, GameObject.Find("bgmMainMenu"));
	}

	[Fact]
	public void MutedLogoScreenMakesNoThemeAndStillLoadsTheMenu()
	{
		PlayerPrefs.SetInt("muteMusic", 1);
		new GameObject("logo").AddComponent<logoScreen>();
		Host.Run(9);
		Assert.Null(GameObject.Find("bgmMainMenu"));
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void LoadingRemovesTheMusicAndLoadsScene3()
	{
		var kept = new GameObject("bgm");
		Object.DontDestroyOnLoad(kept);
		Object.DontDestroyOnLoad(new GameObject("bgmMainMenu"));
		new GameObject("loading").AddComponent<loading>();
		Host.Step();
		// The music is still present after the first frame and gone after the second, when scene 3
		// loads.
		Assert.NotNull(GameObject.Find("bgm"));
		Host.Step();
		Assert.Null(GameObject.Find("bgm"));
		Assert.Null(GameObject.Find("bgmMainMenu"));
		Assert.Equal(3, Application.loadedLevel);
	}
}
