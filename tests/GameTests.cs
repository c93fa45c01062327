/*
 * Runs the built game as a separate process and checks its text output and its save file. Play
 * writes a starting prefs file into a folder, runs example.dll there with semicolon-separated
 * commands on standard input, and returns the output cut into screens plus the final prefs text.
 * Tests that pass the same folder to a second Play with a null save start the game again on the
 * save the first run left behind.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Each test starts the game as the README does, in a folder of its own, with a save and typed commands.
/// </summary>
public class GameTests
{
	// Points from the README.
	const string ALPAKA = "240 520", VOLUME = "230 750", REVIEW = "410 750", YES = "110 505", NO = "370 505";
	
	// Returns what the game printed, split at each screen listing, and the save afterwards.
	static (string[] screens, string save) Play(string save, string commands, string dir = null, string lang = "en_US.UTF-8")
	{
		// Without a folder from the caller, each call gets a fresh temporary folder, so runs don't
		// share saves.
		dir ??= Directory.CreateTempSubdirectory().FullName;
		Directory.CreateDirectory(dir + "/save");
		if(save != null)
		{
			// Spaces become line breaks, so "EXP=20 ENDING_1=1" is written as two lines, EXP=20
			// and ENDING_1=1; a null save leaves any existing prefs file in place.
			File.WriteAllText(dir + "/save/prefs.txt", save.Replace(' ', '\n'));
		}
		var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll")) { WorkingDirectory = dir, RedirectStandardInput = true, RedirectStandardOutput = true };
		// LANG is passed to the game; the review and giraffe tests use it to check the hl=pt or
		// hl=ja part of the store link.
		start.Environment["LANG"] = lang;
		using Process game = Process.Start(start);
		// Each semicolon becomes a line break, so "tap 240 300;screen" is sent as two commands.
		game.StandardInput.Write(commands.Replace(";", "\n"));
		// Closing standard input sends end-of-file once all commands are written.
		game.StandardInput.Close();
		// Output is read to the end before WaitForExit, so a full output pipe can't block the game
		// while the test waits for it to exit.
		string output = game.StandardOutput.ReadToEnd();
		game.WaitForExit();
		// Element 0 is everything printed before the first energy_str draw, and element n runs
		// from the n-th one to the next. The save is read afterwards and ReadAllText throws if the
		// game left no prefs file.
		return (output.Split("draw texture/energy_str"), File.ReadAllText(dir + "/save/prefs.txt"));
	}
	
	[Fact]
	public void FirstStartShowsTheIntroOnce()
	{
		string dir = Directory.CreateTempSubdirectory().FullName;
		// The save has no GAME_FIRST, so this is a first start; screens[2] is one second later and
		// screens[3] twelve seconds after that.
		var (screens, save) = Play("EXP=20 ENDING_1=1", "screen;wait 1;screen;wait 12;screen", dir);
		Assert.Contains("texture/game_desc", screens[1]);
		Assert.Contains("bgm sound bgm_1 playing volume 0.5", screens[1]);
		Assert.Contains("\"20\" 360,10", screens[1]);
		Assert.Contains("\"25\" 140,60", screens[1]);
		Assert.Contains("bgm sound bgm_1 playing volume 1", screens[2]);
		Assert.DoesNotContain("game_desc", screens[3]);
		Assert.Contains("GAME_FIRST=9999", save);
		// A second start in the same folder with a null save reads the GAME_FIRST=9999 written by
		// the first run.
		Assert.DoesNotContain("game_desc", Play(null, "screen", dir).screens[1]);
	}
	
	[Fact]
	public void VolumeIconMutesAcrossStarts()
	{
		string dir = Directory.CreateTempSubdirectory().FullName;
		var (screens, save) = Play("GAME_FIRST=1", $"tap {VOLUME};screen", dir);
		Assert.Contains("bgm sound bgm_1 volume", screens[1]);
		Assert.Contains("VOLUME_OFF=1", save);
		(screens, save) = Play(null, $"screen;tap {VOLUME}", dir);
		Assert.Matches("object bgm sound bgm_1 volume 1\n(.|\n)*sound bgm_1 volume 0.5", screens[1]);
		Assert.Contains("VOLUME_OFF=0", save);
	}
	
	[Fact]
	public void ShareIconSharesTextAndScreenshot()
	{
		string dir = Directory.CreateTempSubdirectory().FullName;
		var (screens, _) = Play("GAME_FIRST=1 LEVEL=2 ENDING_0=1", "tap 140 750;wait 0.1", dir);
		// With ENDING_0 as the only ending marked seen, the share text reports 25%.
		Assert.Contains($"share \"My alpaca is level 2 and I have seen 25% of the endings!\" {dir}/save/screenshot.png", screens[0]);
		Assert.Contains("icon_status", File.ReadAllText(dir + "/save/screenshot.png"));
	}
	
	[Fact]
	public void ReviewOpensTheStoreInTheLanguageUntilRefused()
	{
		// Without GAME_TURN in the save, tapping yes on the review prompt opens nothing.
		Assert.DoesNotContain("open", Play("GAME_FIRST=1", $"tap {REVIEW};tap {YES}").screens[0]);
		string taps = $"tap {REVIEW};tap 240 505;tap {YES};tap {REVIEW};tap {YES};tap {REVIEW};tap {NO};tap {REVIEW};tap {YES};screen";
		var (screens, save) = Play("GAME_FIRST=1 GAME_TURN=1", taps, null, "pt_BR.UTF-8");
		// Single means only one store link was opened across the several yes taps.
		Assert.Single(Regex.Matches(screens[0], "open market://details\\?id=com.Renlevel.Alpaka2&hl=pt\n"));
		Assert.DoesNotContain("icon_review", screens[1]);
		Assert.Contains("REVIEW_NO=1", save);
	}
	
	[Fact]
	public void GiraffePanelLinksTheOtherGame()
	{
		// The first panel tap is answered no, so only the second tap pair may open the store.
		var (screens, _) = Play("GAME_FIRST=1", $"tap 50 660;tap {NO};tap 240 300;tap 50 660;tap 240 300", null, "ja_JP.UTF-8");
		Assert.Single(Regex.Matches(screens[0], "open market://details\\?id=com.Renlevel.Giraffe&hl=ja\n"));
	}
	
	[Fact]
	public void LevelSixUnlocksTheFirstEndingAndRetryStartsANewGame()
	{
		// The first retry tap is answered no, and the second is confirmed with two yes taps before
		// the last screen.
		var (screens, save) = Play("GAME_FIRST=1 LEVEL=6", $"screen;tap 320 750;screen;tap {NO};screen;tap 320 750;tap {YES};tap {YES};wait 1;screen");
		Assert.Matches("icon_retry(.|\n)*\"25\" 140,60", screens[1]);
		Assert.Contains("query_retry", screens[2]);
		Assert.DoesNotContain("query_retry", screens[3]);
		Assert.EndsWith("quit\n", screens[3]);
		Assert.Matches("LEVEL=1\n(.|\n)*ENDING_NOW=0\nENDING_0=1\n(.|\n)*GAME_TURN=1\n", save);
	}
	
	[Fact]
	public void LevelSevenUnlocksTheEndingOfTheType()
	{
		// No commands are sent, so only the save written by starting at level seven is checked.
		Assert.Contains("ENDING_2=1", Play("GAME_FIRST=1 LEVEL=7", "").save);
		var (screens, save) = Play("GAME_FIRST=1 LEVEL=7 ALPAKA_TYPE=1", "screen");
		Assert.Contains("Main Camera size 8", screens[1]);
		Assert.Contains("ENDING_2=0\nENDING_3=1", save);
	}
	
	[Fact]
	public void HoldingOnTheAnimalFeedsItUpALevel()
	{
		var (screens, save) = Play("GAME_FIRST=1", $"hold 240 300 1;hold {ALPAKA} 1;screen;hold {ALPAKA} 1");
		Assert.Contains("sound mix", screens[0]);
		Assert.Contains("\"30\" 360,10", screens[1]);
		Assert.Contains("LEVEL=2\nEXP=10\n", save);
	}
	
	[Fact]
	public void FirstQueryChoosesTheType()
	{
		// EXP=149 is one short of the level-four threshold this test implies, so a 0.1-second hold
		// is enough to level up and raise the first query.
		var (screens, save) = Play("GAME_FIRST=1 LEVEL=3 EXP=149", $"hold {ALPAKA} 0.1;wait 4;screen;tap {YES};tap {YES};wait 1");
		Assert.Matches("query_first(.|\n)*back color 0.4,0.4,0.4", screens[1]);
		Assert.Contains("sound bgm_2", screens[1]);
		Assert.Contains("LEVEL=4\nEXP=0\nALPAKA_TYPE=1", save);
		save = Play("GAME_FIRST=1 LEVEL=3 EXP=149", $"hold {ALPAKA} 0.1;wait 4;tap {NO};tap {NO}").save;
		Assert.Contains("LEVEL=4\nEXP=0\nALPAKA_TYPE=0", save);
	}
	
	[Fact]
	public void RewardVideoGivesExpOnlyWhenWatched()
	{
		// Three 21-second waits each give the reward icon time to appear; the video is watched
		// once and refused once.
		var (screens, save) = Play("GAME_FIRST=1", $"wait 21;screen;tap 410 660;tap {YES};wait 21;tap 410 660;tap {NO};wait 21;screen");
		Assert.Contains("reward_icon", screens[1]);
		Assert.Contains("video", screens[1]);
		Assert.Contains("reward_icon", screens[2]);
		// Only the watched video adds experience, giving EXP=25 from a save with no EXP.
		Assert.Contains("EXP=25\n", save);
	}
	
	[Fact]
	public void EnemyFightTakesPowerOffItsHp()
	{
		string fight = $"hold {ALPAKA} 2;tap 240 280;wait 2;screen";
		// Two fight rounds; the gauge width falls from 200 to 100, then an 11-second hold follows.
		var (screens, save) = Play("GAME_FIRST=1 LEVEL=6 ENDING_0=1 ENDING_1=1", $"screen;{fight};{fight};hold {ALPAKA} 11");
		Assert.Contains("object enemy at", screens[1]);
		Assert.Contains("gauge 140,160 200x40", screens[1]);
		Assert.Contains("sound attack", screens[2]);
		Assert.Contains("gauge 140,160 100x40", screens[2]);
		Assert.DoesNotContain("power_str", screens[3]);
		Assert.Matches("LEVEL=7(.|\n)*ENDING_2=1", save);
	}
	
	[Fact]
	public void LastQueryYesStartsTheFight()
	{
		var (screens, save) = Play("GAME_FIRST=1 LEVEL=6 ENDING_0=1 ENDING_1=1 ENDING_2=1", $"wait 4;screen;tap {YES};tap {YES};wait 2;screen");
		Assert.Matches("query_last(.|\n)*back color 0.4,0.4,0.4", screens[1]);
		Assert.Contains("back color 1,1,1", screens[2]);
		Assert.Contains("object enemy at", screens[2]);
		Assert.Contains("ENEMY_ENABLE=1", save);
	}
	
	[Fact]
	public void NewGameReachesLevelSixByHolding()
	{
		// A null save in a fresh folder is a brand-new game.
		var (screens, save) = Play(null, $"hold {ALPAKA} 11;wait 4;tap {NO};tap {NO};hold {ALPAKA} 16;screen");
		Assert.Contains("icon_retry", screens[1]);
		Assert.Matches("LEVEL=6(.|\n)*ENDING_0=1", save);
	}
	
	[Fact]
	public void StatusBookShowsTheSaveUntilATap()
	{
		// The volume tap comes after the last screen command and sets VOLUME_OFF=1 in the save.
		var (screens, save) = Play("GAME_FIRST=1 LEVEL=2 EXP=7 ENDING_1=1", $"tap 50 750;wait 0.1;screen;hold {ALPAKA} 1;wait 0.1;screen;tap {VOLUME}");
		Assert.Matches("\"LEVEL 2\"(.|\n)*\"EXP 7 / 100\"(.|\n)*\"TYPE 0\"(.|\n)*\"ENDING 1 NOT SEEN\"(.|\n)*\"ENDING 2 SEEN\"", screens[1]);
		Assert.DoesNotContain("icon_status", screens[1]);
		Assert.DoesNotContain("LEVEL 2", screens[2]);
		Assert.Contains("EXP=7\n", save);
		Assert.Contains("VOLUME_OFF=1", save);
	}
	
	[Fact]
	public void LastQueryNoPlaysTheEnding()
	{
		// The three screens are taken 0.3, 1.3 and 6.3 seconds after the second no.
		var (screens, save) = Play("GAME_FIRST=1 LEVEL=6 ENDING_0=1 ENDING_1=1 ENDING_2=1", $"wait 4;tap {NO};tap {NO};wait 0.3;screen;wait 1;screen;wait 5;screen;hold {ALPAKA} 1");
		Assert.Matches("bgm_1 playing volume 0.[5-8]", screens[1]);
		Assert.Contains("texture/ending_0 0,0 480x800", screens[2]);
		Assert.DoesNotContain("bgm_1 playing", screens[2]);
		Assert.DoesNotContain("ending_0", screens[3]);
		Assert.Contains("icon_retry", screens[3]);
		Assert.Contains("EXP=0\n", save);
	}
}
