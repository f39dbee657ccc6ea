/*
 * Exercises the start screen's links, the more-games list, sharing, leaderboards and the stat
 * tracker through the Game host, mostly by counting or matching lines in the captured log. The
 * list is built from a config and icons served from a MoreGameServer folder beside the test
 * assembly and cached in the game's data folder. The constructor pins the culture to en-US and
 * Dispose restores the earlier one, so each test starts in English and may switch to Chinese
 * before a restart.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Tacticsoft;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public sealed class MoreGamesTests : IDisposable
{
	/// <summary>
	/// Prefix the rate and share links must start with.
	/// </summary>
	const string Store = "https://play.google.com/store/apps/details?id=";
	readonly CultureInfo culture = CultureInfo.CurrentCulture;

	public MoreGamesTests() { CultureInfo.CurrentCulture = new CultureInfo("en-US"); }

	public void Dispose() { CultureInfo.CurrentCulture = culture; }

	/// <summary>
	/// Counts literal occurrences; Regex.Escape stops characters such as '.' acting as patterns.
	/// </summary>
	static int Count(string log, string text) { return Regex.Matches(log, Regex.Escape(text)).Count; }

	/// <summary>
	/// Lets startup work run, shows the list panel directly, gives it a moment to build, then
	/// prints the board text.
	/// </summary>
	static string OpenList(Game g)
	{
		g.Do("wait 0.1");
		g.Do("click MoreGameUI SetActive true", "wait 0.1");
		return g.Show();
	}

	static MoreGameCell Row(int row) { return (MoreGameCell)Game.Get<TableView>("TableView").GetCellAtRow(row); }

	[Fact]
	public void LinksOpenTheirUrls()
	{
		using var g = new Game();
		OpenList(g);
		string[] buttons = { "MoreGame MoreGameLink", "MoreGameUI ShowMoreGame", "Rate RateStar" };
		for (int i = 0; i < buttons.Length; i++)
		{
			g.Do("click " + buttons[i]);
			// Each click adds exactly one more open-URL line.
			Assert.Equal(i + 1, Count(g.Log, "OpenURL: http"));
		}
		string[] urls = Regex.Matches(g.Log, "OpenURL: (.+)\n").Select(m => m.Groups[1].Value).ToArray();
		Assert.StartsWith(Store, urls[2]);
		Assert.Equal(3, urls.Distinct().Count());
	}

	[Fact]
	public void ListShowsTheDownloadedEntries()
	{
		using var g = new Game();
		string shown = OpenList(g);
		Assert.Contains("Number: 1\nTitle: Blocks\nSubTitle: Clear blocks\nEnterLabel: Enter\nNumber: 2\nTitle: Words\nSubTitle: Spell words\n", shown);
		// A new folder has no icons, so the first run logs the miss and downloads them.
		Assert.Contains("blocks.png not exist local", g.Log);
		foreach (string file in new[] { "moregame.json", "blocks.png", "words.png" })
			Assert.Equal(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "MoreGameServer", file)), File.ReadAllBytes(Path.Combine(g.Data, file)));
		// Row 1 shows the downloaded icon, whose sprite is 2 pixels wide.
		Assert.Equal(2, Row(1).iconImage.sprite.rect.width);
		g.Do("click " + Row(1).name + "/Enter");
		Assert.Contains("--on clicked com.example.words\n", g.Log);
		g.Do("click MoreGameUI CloseMoreGame");
		Assert.False(GameHost.Find("MoreGameUI").activeSelf);
	}

	[Fact]
	public void SecondStartBuildsTheListOnceFromCachedIcons()
	{
		using var g = new Game();
		// The first run caches config and icons; the restart reads them, now in Chinese.
		g.Do("wait 0.1");
		CultureInfo.CurrentCulture = new CultureInfo("zh-CN");
		g.Restart();
		string shown = OpenList(g);
		Assert.Contains("words.png exist local", g.Log);
		Assert.DoesNotContain("not exist local", g.Log);
		Assert.Contains("Number: 2\nTitle: 单词\nSubTitle: 拼出单词\nEnterLabel: 进入\n", shown);
		// Only two entries after the restart, so the list is not appended a second time.
		Assert.DoesNotContain("Number: 3", shown);
		Assert.Equal(2, Row(1).iconImage.sprite.rect.width);
	}

	[Fact]
	public void CachedConfigBuildsTheListBeforeTheDownload()
	{
		string data = Path.Combine(Path.GetTempPath(), "sudoku-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(data);
		// A cached config with one entry whose icon is absent locally.
		File.WriteAllText(Path.Combine(data, "moregame.json"), "[{\"appid\":\"x\",\"titleen\":\"Cached\",\"imgcn\":\"gone.png\"}]");
		using var g = new Game(1, data);
		string shown = OpenList(g);
		// The list comes from the cache; the download then overwrites the config, and the missing
		// icon is not fetched.
		Assert.Contains("Number: 1\nTitle: Cached\n", shown);
		Assert.DoesNotContain("Number: 2", shown);
		Assert.Contains("Blocks", File.ReadAllText(Path.Combine(data, "moregame.json")));
		Assert.False(File.Exists(Path.Combine(data, "gone.png")));
	}

	[Fact]
	public void ShareHandsTextAndLinkToThePlugin()
	{
		using var g = new Game();
		g.Do("click Rate RateStar", "click SocialShare Share");
		string store = Regex.Match(g.Log, "OpenURL: (.+)\n").Groups[1].Value;
		// Captures the text that precedes the store link in the share log line.
		string Shared() => Regex.Match(g.Log, "GPShare: share \"My Share\": (.+)" + Regex.Escape(store) + "\n").Groups[1].Value;
		string english = Shared();
		CultureInfo.CurrentCulture = new CultureInfo("zh-CN");
		g.Restart();
		g.Do("click SocialShare Share");
		string chinese = Shared();
		Assert.StartsWith(Store, store);
		Assert.NotEqual("", english);
		Assert.NotEqual("", chinese);
		Assert.NotEqual(english, chinese);
	}

	[Fact]
	public void LeaderboardSignsInOncePerRunAndOpensBoards()
	{
		using var g = new Game();
		g.Do("click CommonUI LoadNextScene Main", "wait 0.1");
		Assert.Equal(1, Count(g.Log, "--AuthenticateToGameCenter"));
		Assert.Equal(1, Count(g.Log, "Google Play Games: local user signed in"));
		// Swaps in Unity's local social platform, which logs each request.
		Social.Active = new Local();
		Leaderboard board = Game.Get<Leaderboard>("Leaderboard");
		board.ReportScore(50, Leaderboard.ENDLESS_BEST_SCORE);
		g.Do("click Leaderboard ShowLeaderboard", "click Leaderboard ShowAchievement");
		// The score sent before sign-in never reaches the platform; the one sent after does.
		board.ReportScore(60, Leaderboard.ENDLESS_BEST_SCORE);
		Assert.DoesNotContain("score 50", g.Log);
		Assert.Contains("Local: local user signed in\nLogin Sucess\nLocal: leaderboard UI shown\n", g.Log);
		Assert.Contains("Local: achievements UI shown\n", g.Log);
		Assert.Contains("Local: score 60 reported", g.Log);
		g.Do("click CommonUI OnShowLeaderboard");
		// This button signs in and opens the leaderboard on the Google Play Games platform.
		Assert.Contains("Google Play Games: local user signed in\nLogin Sucess\nGoogle Play Games: leaderboard UI shown\n", g.Log);
	}

	[Fact]
	public void StatTrackerStartsOncePerRun()
	{
		using var g = new Game();
		g.Do("click CommonUI LoadNextScene Main", "wait 0.1");
		Assert.Equal(1, Count(g.Log, "--call java test sum 2,stat result 0"));
		g.Restart();
		Assert.Contains("--call java test sum 2,stat result 0", g.Log);
	}

	[Fact]
	public void LoadNextSceneShowsLoadingAndRebuildsTheScene()
	{
		using var g = new Game();
		GameObject loading = GameHost.Find("SceneLoading");
		g.Do("click CommonUI LoadNextScene Main");
		Assert.True(loading.activeSelf);
		g.Do("wait 0.1");
		// Unity's == treats a destroyed object as null: the old loading object is gone and an
		// inactive new one takes its place.
		Assert.True(loading == null);
		Assert.False(GameHost.Find("SceneLoading").activeSelf);
		Assert.NotNull(GameObject.Find("StartUI"));
	}
}
