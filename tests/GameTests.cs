/*
 * Drives the scene that Program.Build makes through Program.Command, the same calls Main uses, and
 * checks the text that Program.Show returns. Bracketed names are GUI.Button textures; bare names
 * are DrawTexture textures or digits. Begin rebuilds the scene, swaps the game script's random
 * source for LeftLane, and plays one frame. Do runs several commands and keeps only the last
 * output.
 */
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's jobs played through the start's scene: input fed and frames stepped as the start
/// does, results read where a player sees them and in PlayerPrefs. Each test starts from an empty record.
/// The engine stand-in's state is static: the tests stay in this one class, which runs them one at a time.
/// </summary>
public class GameTests {
	/// <summary>
	/// The trailing space separates the buttons from the first drawn texture name that follows
	/// them.
	/// </summary>
	const string Menu = "screen: [Start] [Exit] [Menu] ";

	/// <summary>
	/// Always the lowest number, so the game's random cars keep to the far left lane x -6, singly.
	/// </summary>
	class LeftLane : System.Random {
		public override int Next(int minValue, int maxValue){
			return minValue;
		}
	}

	/// <summary>
	/// xUnit makes a new instance for each test. PlayerPrefs.file is a relative path, so the
	/// working folder has to be fixed before the file can be deleted. File.Delete does not throw
	/// when the file is missing.
	/// </summary>
	public GameTests(){
		Directory.SetCurrentDirectory(System.AppContext.BaseDirectory);
		File.Delete(PlayerPrefs.file);
	}
	static string Begin(){
		Program.Build();
		// Build must run first, because it adds the _game component. If the private field named
		// "random" is renamed, GetField returns null and SetValue throws.
		typeof(_game).GetField("random", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(GameScript<_game>(), new LeftLane());
		// The command plays Round(0.02 / 0.02) = 1 frame, as Main does.
		return Program.Command("wait 0.02");
	}
	static T GameScript<T>() where T : Component {
		return GameObject.Find("_GameScript").GetComponent<T>();
	}
	/// <summary>
	/// Every command runs, but only the last one's output is returned; with no commands the result
	/// is "".
	/// </summary>
	static string Do(params string[] commands){
		string shown = "";
		foreach(string command in commands) shown = Program.Command(command);
		return shown;
	}

	[Fact]
	public void StartShowsMenuAndSavedRecord(){
		Assert.StartsWith(Menu + "Max_Progress 0 Progress 0 Speed 0\n", Begin());
		new TheMemory().SaveResult(123);
		Assert.StartsWith(Menu + "Max_Progress 1 2 3 Progress 0 Speed 0\n", Begin());
	}

	[Fact]
	public void StartButtonPlays(){
		Begin();
		// Y counts from the top: Command stores 600 - 170 = 430, and GUI.Button turns it back into
		// 170. The button reports its click on the second frame, the one with mouseUp set.
		Assert.EndsWith("sound: music click", Do("click 400 170"));
		string shown = Do("wait 2.1");
		Assert.StartsWith("screen: [Menu] Max_Progress 0 Progress 2 1 Speed 1 0\n", shown);
		Assert.Contains("cars -6,", shown);
	}

	[Fact]
	public void ArrowKeysSteerOneLaneAPressUpToTheEdges(){
		Begin();
		// Each key command takes two frames, one with the key down and one with it up.
		Assert.Contains("road: player 1,", Do("click 400 170", "key RightArrow", "wait 0.02", "key RightArrow", "wait 0.06"));
		for(int press = 0; press < 5; press++) Do("key RightArrow", "wait 0.06");
		Assert.Contains("road: player 5,", Do("wait 0.02"));
		for(int press = 0; press < 12; press++) Do("key LeftArrow", "wait 0.06");
		Assert.Contains("road: player -6,", Do("wait 0.02"));
	}

	[Fact]
	public void ClickingTheButtonObjectsSteers(){
		Begin();
		// ScreenPointToRay maps x 100 to (100 - 400) / 100 = -3 and y 600 - 500 = 100 to (100 -
		// 300) / 100 = -2. The ray starts at (-3, -2, -20) and runs along +z into the left button
		// at (-3, -2, -10). Click 700 500 maps to x +3, the right button.
		Assert.Contains("road: player -1,", Do("click 400 170", "click 100 500", "wait 0.1"));
		Assert.Contains("road: player 0,", Do("click 700 500", "wait 0.1"));
	}

	[Fact]
	public void MenuButtonPausesAndResumesAndEscapePauses(){
		Begin();
		Do("click 400 170", "wait 1", "click 50 20");
		string paused = Do("wait 0.02");
		Assert.StartsWith(Menu + "Max_Progress 0 Progress 1 0 ", paused);
		Assert.EndsWith("sound: click", paused);
		Assert.StartsWith(Menu + "Max_Progress 0 Progress 1 0 ", Do("wait 1"));
		Assert.EndsWith("sound: music click", Do("click 50 20"));
		Assert.StartsWith("screen: [Menu] Max_Progress 0 Progress 2 0 ", Do("wait 1"));
		string escaped = Do("key Escape");
		Assert.StartsWith(Menu + "Max_Progress 0 Progress 2 1 ", escaped);
		Assert.DoesNotContain("music", escaped);
		Assert.StartsWith(Menu + "Max_Progress 0 Progress 2 1 ", Do("wait 1"));
	}

	[Fact]
	public void CrashEndsTheRunAndKeepsTheBestResult(){
		Begin();
		Do("click 400 170", "wait 3");
		// Lane 0 is where the player stands after Begin.
		GameScript<Track>().AddCar(0);
		string crashed = Do("wait 3");
		// The backreference \1 makes the shown progress digits equal the record digits.
		Match best = Regex.Match(crashed, @"^screen: \[Start\] \[Exit\] \[Menu\] Max_Progress ([\d ]+) Progress \1 Speed");
		Assert.True(best.Success, crashed);
		Assert.EndsWith("sound: crash", crashed);
		Assert.Equal(best.Groups[1].Value.Replace(" ", ""), new TheMemory().LoadResult());
		Do("click 400 170");
		GameScript<Track>().AddCar(0);
		crashed = Do("wait 3");
		// The second run is shorter, so the record stays at the first run's best.
		Assert.StartsWith(Menu + "Max_Progress " + best.Groups[1].Value + " Progress 2 ", crashed);
		Assert.EndsWith("sound: crash", crashed);
	}

	[Fact]
	public void StartAfterACrashBeginsANewRun(){
		Begin();
		Do("click 400 170", "key LeftArrow", "wait 0.1");
		// After one LeftArrow the player is at x -1, so this car is in the player's lane.
		GameScript<Track>().AddCar(-1);
		Assert.EndsWith("sound: crash", Do("wait 3"));
		Do("key Escape");
		string shown = Do("click 400 170");
		Assert.EndsWith("Progress 0 Speed 1 0\nroad: player 0, cars\nsound: music click", shown);
	}

	[Fact]
	public void ExitButtonQuits(){
		Begin();
		// Y 270 from the top falls below the Start button, which the earlier tests hit at y 170.
		Do("click 400 270");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void MuteSilencesMusicAndEffects(){
		Begin();
		Do("click 400 170");
		Camera.mainCamera.GetComponent<audioControl>().Mute = true;
		Assert.EndsWith("sound: ", Do("wait 0.04"));
	}

	// The rules the jobs rest on.

	[Fact]
	public void PoolHoldsFiveCarsAndReusesThoseThatLeaveTheRoad(){
		Begin();
		for(int i = 0; i < 6; i++) GameScript<Track>().AddCar(3);
		Assert.Contains("road: player 0, cars 3,20 3,20 3,20 3,20 3,20\n", Program.Show());
		Assert.Contains("road: player 0, cars\n", Do("click 400 170", "wait 5"));
		GameScript<Track>().AddCar(3);
		Assert.Contains("road: player 0, cars 3,20\n", Program.Show());
	}

	[Fact]
	public void SpeedStopsAt30AndTheSoundPlaysPastEach100Units(){
		Begin();
		Do("click 400 170", "click 50 20", "click 50 20");
		Assert.EndsWith("sound: music click", Do("wait 8"));
		Assert.EndsWith("sound: music 100", Do("wait 1.5"));
		Assert.Contains(" Speed 3 0\n", Do("wait 40"));
	}

	[Fact]
	public void RecordIsDrawnDigitByDigitUpTo9999(){
		foreach((string record, string shown) in new[] {("7", "7"), ("42", "4 2"), ("4567", "4 5 6 7"), ("10000", ""), ("x", "0")}){
			PlayerPrefs.SetString("tetrocar_result_1", record);
			// For the record "10000" nothing is shown, and Trim removes the space left after
			// "Max_Progress". Build resets Engine on each Begin, so the loop starts a fresh scene
			// every pass.
			Assert.StartsWith((Menu + "Max_Progress " + shown).Trim() + " Progress 0 ", Begin());
		}
	}
}
