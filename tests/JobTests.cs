/*
 * Drives whole game flows through Host.Command and checks what they print, what show lists, the
 * PlayerPrefs and Engine's object list. xUnit builds a new instance per test, and its constructor
 * points the console at a private StringWriter and calls Host.Start, so every case begins at the
 * splash with empty prefs. The navigation helpers build on each other, Showroom then ModeMenu then
 * LevelSelection then LevelOne, each adding the clicks and waits the scripts' delays need.
 * Parallel runs are turned off because Engine, Input, PlayerPrefs and the console are static and
 * shared by every test.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each job of the game driven through the example host: its scenes, as the editor would build them, and its typed commands.
/// </summary>
public class JobTests
{
	readonly StringWriter output = new StringWriter ();

	public JobTests ()
	{
		Console.SetOut (output);
		Host.Start ();
	}

	string Run (params string[] lines)
	{
		// Clearing first makes the returned text cover only these commands.
		output.GetStringBuilder ().Clear ();
		foreach (string line in lines)
			Host.Command (line);
		return output.ToString ();
	}

	/// <summary>
	/// A path matches a whole line, trimmed at the end, or the start of a line followed by a space,
	/// where show puts a text or slider value; so Vehicle1 does not match Vehicle1/Body.
	/// </summary>
	bool Shown (string path) => Run ("show").Split ('\n').Any (l => l.TrimEnd () == path || l.StartsWith (path + " "));

	static GameObject Find (string name) => Engine.objects.First (g => g.activeInHierarchy && g.name == name);

	/// <summary>
	/// 5.1 s passes the splash's five seconds and 4.1 s the four of loading, as the two tests below
	/// measure.
	/// </summary>
	void Showroom () => Run ("wait 5.1", "MainMenu.Play", "wait 4.1");

	void ModeMenu ()
	{
		Showroom ();
		Run ("VehicleSelection.NextBtnFun", "wait 1.1");
	}

	void LevelSelection ()
	{
		ModeMenu ();
		Run ("ModeSelection.modetime", "wait 1.6");
	}

	void LevelOne ()
	{
		LevelSelection ();
		Run ("LevelselectionScore.LoadLevel 1", "wait 0.5");
	}

	[Fact]
	public void SplashLoadsTheMainMenuAfterFiveSeconds ()
	{
		// 4.9 s is Math.Round(4.9 * 60) = 294 frames and 0.2 s more makes 306, so the switch must
		// fall between them, around the five-second mark.
		Assert.DoesNotContain ("Mianmenu", Run ("wait 4.9"));
		Assert.Contains ("Loaded scene: Mianmenu", Run ("wait 0.2"));
	}

	[Fact]
	public void MainMenuShowsTheBannerAndItsLinksAndExitDialog ()
	{
		Assert.Contains ("Ad: banner", Run ("wait 5.1"));
		Assert.Contains ("Open URL: https://play.google.com/store/apps/dev", Run ("MainMenu.MoreAppsButton"));
		Assert.Contains ("Open URL: https://www.facebook.com/", Run ("MainMenu.facebook"));
		// The key lasts one frame, enough for the exit dialog to open.
		Run ("key Escape");
		Assert.True (Shown ("MainMenuPanel/ExitDialog"));
		Run ("MainMenu.ExitDialogNoButton");
		Assert.False (Shown ("MainMenuPanel/ExitDialog"));
		Run ("MainMenu.Exit");
		Assert.True (Shown ("MainMenuPanel/ExitDialog"));
		Assert.Contains ("Application quit", Run ("MainMenu.ExitDialogYesButton"));
		Assert.True (Engine.quit);
	}

	[Fact]
	public void RateDialogOpensOnEveryThirdOpeningUntilRated ()
	{
		Showroom ();
		Run ("VehicleSelection.BackButtonFun", "wait 1.1");
		Assert.False (Shown ("MainMenuPanel/RateUsDialog"));
		Run ("MainMenu.Play", "wait 4.1", "VehicleSelection.BackButtonFun", "wait 1.1");
		Assert.True (Shown ("MainMenuPanel/RateUsDialog"));
		Assert.Contains ("Open URL: https://play.google.com/store/apps/details", Run ("MainMenu.RateUsButton"));
		Assert.False (Shown ("MainMenuPanel/RateUsDialog"));
		Assert.Equal (1, PlayerPrefs.GetInt ("AlreadyRated"));
		// Forcing the counter pref to 3 checks that, once AlreadyRated is set, the dialog stays
		// shut.
		PlayerPrefs.SetInt ("ShowRateDialog", 3);
		Run ("MainMenu.Play", "wait 4.1", "VehicleSelection.BackButtonFun", "wait 1.1");
		Assert.False (Shown ("MainMenuPanel/RateUsDialog"));
	}

	[Fact]
	public void PlayShowsTheLoadingBarForFourSecondsThenTheShowroom ()
	{
		Run ("wait 5.1");
		string ads = Run ("MainMenu.Play");
		Assert.Contains ("Ad: banner hidden", ads);
		Assert.Contains ("Ad: interstitial", ads);
		// Still loading at 3.9 s and in the showroom at 4.1 s: the load takes about four seconds.
		Run ("wait 3.9");
		Assert.True (Shown ("Loading"));
		Assert.False (Shown ("VehiclePanel"));
		Run ("wait 0.2");
		Assert.True (Shown ("VehiclePanel"));
		Assert.True (Shown ("Vehicle1"));
		Assert.False (Shown ("MainMenuPanel"));
		Assert.False (Shown ("Loading"));
	}

	[Fact]
	public void ShowroomWrapsRoundAndMarksUnownedVehicles ()
	{
		Showroom ();
		Assert.True (Shown ("VehiclePanel/TotalEarning \"0$\""));
		Assert.False (Shown ("VehiclePanel/Left"));
		Assert.False (Shown ("VehiclePanel/Locked"));
		// Left on the first vehicle wraps to the fifth, priced 400 and placed at x = 24 by the
		// host; the 3 s wait gives the camera time to reach it.
		Run ("VehicleSelection.LeftFun", "wait 3");
		Assert.True (Shown ("VehiclePanel/Price \"400$\""));
		Assert.True (Shown ("Vehicle5"));
		Assert.False (Shown ("Vehicle1"));
		Assert.True (Shown ("VehiclePanel/Locked"));
		Assert.True (Shown ("VehiclePanel/Buy"));
		Assert.False (Shown ("VehiclePanel/Right"));
		Vector3 camera = Find ("Main Camera").transform.position;
		Assert.Equal (24, camera.x, 2);
		Assert.Equal (1.5f, camera.y, 2);
		Assert.Equal (-4.4f, camera.z, 2);
		Run ("VehicleSelection.RightFun", "wait 0.1");
		Assert.True (Shown ("Vehicle1"));
		Assert.False (Shown ("VehiclePanel/Locked"));
	}

	[Fact]
	public void BuyingAVehiclePaysForItAndOwnsIt ()
	{
		Showroom ();
		// showAd first adds the 100 that buys vehicle 2, which is why the balance ends at 0.
		Run ("VehicleSelection.showAd", "VehicleSelection.RightFun", "wait 0.1", "VehicleSelection.NextBtnFun");
		Assert.True (Shown ("VehiclePanel/UnlockDialog"));
		Run ("VehicleSelection.UnlockNoBtn");
		Assert.False (Shown ("VehiclePanel/UnlockDialog"));
		Run ("VehicleSelection.NextBtnFun", "VehicleSelection.UnlockYesFun", "wait 0.1");
		Assert.Equal (0, PlayerPrefs.GetInt ("TotalEarning"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Vehicle2"));
		Assert.False (Shown ("VehiclePanel/UnlockDialog"));
		Assert.False (Shown ("VehiclePanel/Locked"));
	}

	[Fact]
	public void BuyingWithTooLittleCashOpensTheCashDialog ()
	{
		Showroom ();
		Run ("VehicleSelection.RightFun", "wait 0.1", "VehicleSelection.NextBtnFun");
		Assert.True (Shown ("VehiclePanel/InsufficientCash"));
		Assert.False (Shown ("VehiclePanel/UnlockDialog"));
		Run ("VehicleSelection.CashOKBtnFun", "wait 1.1");
		Assert.False (Shown ("VehiclePanel/InsufficientCash"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Vehicle2"));
		Assert.True (Shown ("VehiclePanel"));
	}

	[Fact]
	public void FreeCashShowsAnAdAndAddsAHundred ()
	{
		Showroom ();
		Run ("VehicleSelection.showRewardedDiag");
		Assert.True (Shown ("VehiclePanel/FreeCashAd"));
		// Matches either rewarded video line, AdMob's or Unity's.
		Assert.Contains ("rewarded video", Run ("VehicleSelection.showAd"));
		Assert.False (Shown ("VehiclePanel/FreeCashAd"));
		Assert.Equal (100, PlayerPrefs.GetInt ("TotalEarning"));
		Run ("wait 0.1");
		Assert.True (Shown ("VehiclePanel/TotalEarning \"100$\""));
		Run ("VehicleSelection.purchasefailedfun");
		Assert.True (Shown ("VehiclePanel/PurchaseFail"));
		Run ("VehicleSelection.PurchasingDone");
		Assert.False (Shown ("VehiclePanel/UnlockAll"));
	}

	[Fact]
	public void NextOnAnOwnedVehicleSavesItAndOpensTheModeMenuAndBackReturnsToTheMenu ()
	{
		Showroom ();
		Run ("VehicleSelection.BackButtonFun", "wait 1.1");
		Assert.True (Shown ("MainMenuPanel"));
		Assert.False (Shown ("VehiclePanel"));
		Run ("MainMenu.Play", "wait 4.1", "VehicleSelection.NextBtnFun", "wait 0.9");
		Assert.True (Shown ("ModePanel"));
		// The Vehicle pref is still unset at 0.9 s and written by 1.1 s.
		Assert.Equal (0, PlayerPrefs.GetInt ("Vehicle"));
		Run ("wait 0.2");
		Assert.Equal (1, PlayerPrefs.GetInt ("Vehicle"));
		Assert.Equal (0, PlayerPrefs.GetInt ("texture"));
		Assert.False (Shown ("VehiclePanel"));
	}

	[Fact]
	public void ModeMenuSavesTheModeAndOpensItsLevelPanel ()
	{
		ModeMenu ();
		Run ("ModeSelection.modetime");
		Assert.Equal (1, PlayerPrefs.GetInt ("Mode"));
		Run ("wait 1.6");
		Assert.True (Shown ("TimeLevels"));
		Assert.False (Shown ("ModePanel"));
		Run ("LevelselectionScore.BackButton", "wait 1.1");
		Assert.True (Shown ("ModePanel"));
		Assert.False (Shown ("TimeLevels"));
		Run ("ModeSelection.modeScore", "wait 1.6");
		Assert.Equal (2, PlayerPrefs.GetInt ("Mode"));
		Assert.True (Shown ("ScoreLevels"));
		Run ("LevelselectionScore.BackButton", "wait 1.1", "ModeSelection.Back", "wait 1.6");
		Assert.True (Shown ("VehiclePanel"));
		Assert.False (Shown ("ModePanel"));
	}

	[Fact]
	public void LevelSelectionUnlocksTheFirstLevelAndLoadsIt ()
	{
		LevelSelection ();
		// Opening level selection on empty prefs sets UnlockedLevel to 1, so only Level1's Lock
		// child is hidden.
		Assert.Equal (1, PlayerPrefs.GetInt ("UnlockedLevel"));
		Assert.False (Shown ("TimeLevels/Level1/Lock"));
		Assert.True (Shown ("TimeLevels/Level2/Lock"));
		Run ("LevelselectionScore.unlocklevelbutton");
		Assert.Equal (2, PlayerPrefs.GetInt ("UnlockedLevel"));
		Assert.False (Shown ("TimeLevels/Level2/Lock"));
		Assert.Contains ("Loaded scene: Level2", Run ("LevelselectionScore.LoadLevel 2", "wait 0.2"));
		Assert.Equal (2, PlayerPrefs.GetInt ("Level"));
	}

	[Fact]
	public void ALockedLevelOpensTheLockDialogAndLoadsNothing ()
	{
		LevelSelection ();
		// Waiting as long as LevelOne does shows that a locked level never loads.
		string loaded = Run ("LevelselectionScore.LoadLevel 2", "wait 0.5");
		Assert.DoesNotContain ("Loaded scene", loaded);
		Assert.True (Shown ("TimeLevels/LockDialog"));
		Run ("LevelselectionScore.OkButtonClick");
		Assert.False (Shown ("TimeLevels/LockDialog"));
	}

	[Fact]
	public void SpawnerScattersOneMoreThanMaxprefabPointsInItsBox ()
	{
		LevelOne ();
		GameObject[] points = Engine.objects.Where (g => g.activeInHierarchy && g.tag == "Point").ToArray ();
		// Eleven points: one more than the host's maxprefab of 10.
		Assert.Equal (11, points.Length);
		Assert.All (points, p => Assert.InRange (p.transform.position.x, -10, 10));
		Assert.All (points, p => Assert.InRange (p.transform.position.z, 20, 40));
	}

	[Fact]
	public void RunningIntoAPointScoresItAndHidesIt ()
	{
		LevelOne ();
		// The second enter reaches a different point, because the first is hidden and FindWithTag
		// skips inactive objects; 11 - 2 = 9 stay.
		Run ("enter Point", "enter Point");
		Assert.Equal (2, GetPoints.instance.score);
		Assert.Equal (9, Engine.objects.Count (g => g.activeInHierarchy && g.tag == "Point"));
	}

	[Fact]
	public void ReachingTheEndWithTheTargetScoreCompletesTheLevel ()
	{
		LevelOne ();
		// Five points meet the host's scoress of 5; the level then ends between 1.9 and 2.1 s
		// later, with Earning and TotalEarning 5 and UnlockedLevel 2.
		Run ("enter Point", "enter Point", "enter Point", "enter Point", "enter Point", "enter EndPoint");
		Assert.False (Shown ("Controls"));
		Assert.False (Shown ("Loader/Status"));
		Assert.True (Shown ("Loader/Wheel"));
		Assert.DoesNotContain ("Loaded scene", Run ("wait 1.9"));
		Assert.Contains ("Loaded scene: Level Complete", Run ("wait 0.2"));
		Assert.Equal (5, PlayerPrefs.GetInt ("Earning"));
		Assert.Equal (5, PlayerPrefs.GetInt ("TotalEarning"));
		Assert.Equal (2, PlayerPrefs.GetInt ("UnlockedLevel"));
	}

	[Fact]
	public void WinningAnEarlierLevelUnlocksNoMore ()
	{
		ModeMenu ();
		// Two unlocks put UnlockedLevel at 3; winning level 1 leaves it there, because
		// LevelComplete raises it only when it equals the level won.
		Run ("ModeSelection.modeScore", "wait 1.6", "LevelselectionScore.unlocklevelbutton", "LevelselectionScore.unlocklevelbutton", "LevelselectionScore.LoadLevel 1", "wait 0.5");
		Run ("enter Point", "enter Point", "enter Point", "enter Point", "enter Point", "enter Point", "enter EndPoint", "wait 2.1");
		Assert.Equal (6, PlayerPrefs.GetInt ("TotalEarning"));
		Assert.Equal (3, PlayerPrefs.GetInt ("UnlockedLevel"));
	}

	[Fact]
	public void EndingBelowTheTargetOrAtAGameOverObjectIsGameOver ()
	{
		LevelOne ();
		Run ("enter Point", "enter Point", "enter Point", "enter Point");
		// Four points fall short of the scoress of 5.
		Assert.Contains ("Loaded scene: Game Over", Run ("enter EndPoint", "wait 0.1"));
		// GameOver is stored as a string, so it is read from the store directly; GetInt would give
		// 0.
		Assert.Equal ("Crash", PlayerPrefs.values ["GameOver"]);
		Assert.Equal (0, PlayerPrefs.GetInt ("Earning"));
		Assert.Equal (1, PlayerPrefs.GetInt ("UnlockedLevel"));
		// Restarting resets prefs and scenes for the second ending.
		Host.Start ();
		LevelOne ();
		Assert.Contains ("Loaded scene: Game Over", Run ("enter GameOver", "wait 0.1"));
	}

	[Fact]
	public void DraggingOrbitsTheCameraWithinThePitchLimits ()
	{
		LevelOne ();
		// Mouse X 1 and Mouse Y -100 last one frame; the big Y pushes the pitch to its 80-degree
		// limit while the camera keeps the 10 units it starts at.
		Run ("drag 1 -100", "wait 2");
		Transform camera = Find ("Main Camera").transform;
		Assert.Equal (80, camera.eulerAngles.x, 1);
		Assert.Equal (5, camera.eulerAngles.y, 1);
		Vector3 offset = camera.position + -Find ("Player").transform.position;
		Assert.Equal (10, MathF.Sqrt (offset.x * offset.x + offset.y * offset.y + offset.z * offset.z), 2);
	}

	[Fact]
	public void LoadingWheelTurnsTwoDegreesAFrame ()
	{
		Run ("wait 5.1", "MainMenu.Play", "wait 0.5");
		// 0.5 s is 30 frames, and at two degrees a frame that makes 60 degrees.
		Assert.Equal (60, Find ("Wheel").transform.eulerAngles.z, 1);
	}
}
