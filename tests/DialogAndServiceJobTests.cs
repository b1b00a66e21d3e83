// One short test a job J11..J20 of JOBS.md (dialogs, saving, store, gifts, Info, ads, sign-in, analytics, audio), through the player's scenes and commands.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameAnalyticsSDK;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the game through a Session: it launches past the tutorial, seeds stored prefs and board
/// files, then sends text commands such as click, drag, wait, tap and back. It then checks scene
/// objects, stored values and the logs kept by the ad, analytics, store and sign-in classes. Board
/// and the small helpers read or write the same stored keys the game uses, each with the password
/// the game passes for it. Setup is written before the command that opens the scene reading it.
/// Each test ends by requiring Engine.Errors to be empty.
/// </summary>
public class DialogAndServiceJobTests
{
    // A board stored the way the game stores it: slot 0 is taken on every hexagon but the free one
    // (-1: none) and the three pieces all need slot 0; the tunich is empty. The gift is already taken.
    static void Board(Session s, int score, int free = -1)
    {
        HexagonContainer hexagons = new HexagonContainer();
        for (int i = 0; i < 6; i++)
        {
            // With free left at -1 all six hexagons are taken; with free = 3 only Hexagon3 has an
            // empty elementsFilled, which leaves slot 0 open there.
            bool taken = i != free;
            // A taken hexagon i gets colour i % 3 in slot 0 (Hexagon4 gets 1) and 100 in the other
            // five slots. 100 marks an empty slot, as the free hexagon's six 100s show.
            hexagons.hexagons.Add(new HexagonData { name = "Hexagon" + i, elementsFilled = taken ? new List<int> { 0 } : new List<int>(),
                elementsFilledColors = new List<int> { taken ? i % 3 : 100, 100, 100, 100, 100, 100 } });
        }
        PieceContainer pieces = new PieceContainer();
        for (int i = 0; i < 3; i++)
        {
            // Piece0..Piece2 get colours 0, 1 and 2, all at rotation 0 and on.
            pieces.pieces.Add(new PieceData { name = "Piece" + i, rotationIndex = 0, indexSpriteColor = i, isOn = true });
        }
        // The containers become mode 0's stored board, so only the Easy game opens on it.
        s.SaveBoard(0, hexagons, pieces);
        // Mode 0's stored score, which the game shows when it opens. J11 and J17 use 40, so the
        // game-over screen reports 40.
        SecurePlayerPrefs.SetInt("score0", score, "!074" + 0);
        // Marks the tutorial gift as taken, so Play goes straight to the board instead of Dialog
        // Gift (J15 leaves it unset and gets the gift).
        SecurePlayerPrefs.SetInt("tutGift", 1, "118!giftTut");
    }

    /// <summary>
    /// True while GameObject.Find returns the named object; the tests use this to see whether a
    /// dialog is open.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;
    static string Text(string name) => Session.Find<Text>(name).text;
    /// <summary>
    /// The diamond balance must be read with the same password it is written with; the same key and
    /// password appear wherever the tests set it.
    /// </summary>
    static int Diamonds() => SecurePlayerPrefs.GetInt("_dm", "13210!diamonds");
    static GameController Game() => Session.Find<GameController>("GameController");
    /// <summary>
    /// Interstitial and rewarded shows are counted together, so one number covers both kinds of ad.
    /// </summary>
    static int Ads() => MoPub.Log.Count(l => l.StartsWith("interstitial shown") || l.StartsWith("rewarded shown"));

    [Fact]
    public void J11_NoMovesGivesSecondChanceThenGameOverAndNewGame()
    {
        Session s = Session.PastTutorial();
        Board(s, 40);
        SecurePlayerPrefs.SetInt("hxSame0", 2, "03!sm0");
        s.Do("click Play");
        // Every hexagon's slot 0 is taken and every piece needs slot 0, so opening the board finds
        // no move and offers a second chance at once.
        Assert.True(Shown("Dialog SecondChance"));
        // Ignore declines the offer; the wait lets the game-over screen come up before it is
        // checked.
        s.Do("click Ignore", "wait 1");
        Assert.True(CanvasContainer.instance.isGameOver());
        Assert.Equal("40", Text("Score"));
        // No best score is stored beforehand, so the 40 becomes the best and brings the new-best
        // message. The 50 earned diamonds are the whole balance because none were stored.
        Assert.Equal("40", Text("BestScore"));
        Assert.Equal("50", Text("EarnedDiamonds"));
        Assert.Equal("New best score!", Text("GameOverMessage"));
        Assert.Equal(50, Diamonds());
        // New Game starts mode 0 afresh: score 0 and the game-over flag cleared.
        s.Do("click New Game");
        Assert.False(CanvasContainer.instance.isGameOver());
        Assert.Equal("0", Text("Score"));
        Assert.False(Game().isToGameOver());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J12_PauseDialogButtonsAndBackKey()
    {
        Session s = Session.PastTutorial();
        SecurePlayerPrefs.SetInt("tutGift", 1, "118!giftTut");
        SecurePlayerPrefs.SetInt("score0", 12, "!074" + 0);
        // Back in Game opens Pause; a second back closes it and the board takes touches again.
        s.Do("click Play", "back");
        Assert.True(Shown("Dialog Pause"));
        s.Do("back");
        Assert.False(Shown("Dialog Pause"));
        Assert.True(AspectHandler.instance.canTouch);
        // The start values are captured because the test only requires each setting to flip,
        // whatever it started as.
        bool sound = SoundsManager.Instance.IsMute, music = AudioManager.Instance.IsMute;
        int theme = Constants.theme;
        s.Do("click Pause", "click Sound", "click Music", "click Theme");
        Assert.NotEqual(sound, SoundsManager.Instance.IsMute);
        Assert.NotEqual(music, AudioManager.Instance.IsMute);
        // The theme toggles between 0 and 1, so 1 - theme is the other one.
        Assert.Equal(1 - theme, Constants.theme);
        Assert.Equal("12", Text("Score"));
        // New Game from Pause closes the dialog and resets the shown score from 12 to 0.
        s.Do("click New Game");
        Assert.False(Shown("Dialog Pause"));
        Assert.Equal("0", Text("Score"));
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// Builds a fingerprint of the whole board: each hexagon's filled slots and slot colours, each
    /// piece's isOn, rotation and colour, then the score text, joined by ';' and '|'. J13 compares
    /// two of them to show that a mode's board comes back unchanged.
    /// </summary>
    static string BoardState()
    {
        GameController game = Game();
        return string.Join(";", game._hexagons.Select(h => h.name + ":" + string.Join(",", h.GetComponent<Hexagon>().elementsFilled)
                + "/" + string.Join(",", h.GetComponent<Hexagon>().elementsFilledColor)))
            + "|" + string.Join(";", game._pieces.Select(p => p.GetComponent<Piece>()).Select(p => p.isOn + "," + p.rotationIndex + "," + p.indexSpriteColor))
            + "|" + Text("Score");
    }

    [Fact]
    public void J13_BackToMainAndPlayAgainRestoresEachModesGame()
    {
        Session s = Session.PastTutorial();
        SecurePlayerPrefs.SetInt("tutGift", 1, "118!giftTut");
        // An Easy best of 500 unlocks Medium, which the later tap on Medium needs.
        SecurePlayerPrefs.SetInt("_bs0", 500, "901074!bestScore0");
        // Tip OK dismisses the tip dialog. Dropping Piece0 on Hexagon3 scores 1, so the
        // fingerprint ends with "|1".
        s.Do("click Play", "click Tip OK", "drag Piece0 Hexagon3", "wait 1");
        string easy = BoardState();
        Assert.NotEmpty(Game()._hexagons.Single(h => h.name == "Hexagon3").GetComponent<Hexagon>().elementsFilled);
        Assert.EndsWith("|1", easy);
        // Medium has no stored board, so it opens with every hexagon empty and score 0.
        s.Do("click Back", "tap Medium", "click Play");
        Assert.Equal(1, Constants.mode);
        Assert.Equal("0", Text("Score"));
        Assert.All(Game()._hexagons, h => Assert.Empty(h.GetComponent<Hexagon>().elementsFilled));
        // Returning to Easy must load its own saved board, equal to the fingerprint taken before
        // Back.
        s.Do("click Back", "tap Easy", "click Play");
        Assert.Equal(0, Constants.mode);
        Assert.Equal(easy, BoardState());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J14_StorePacksAnswerUnpaidFreeVideoAddsDiamonds()
    {
        Session s = Session.PastTutorial();
        // Until IAPButton.paid is set, the purchase fails, the failure goes to Player.log and the
        // balance stays 0.
        s.Do("click Store", "click Pack 500");
        Assert.Contains("FAILDS PURCHASE : diamonds_small", File.ReadAllText(Path.Combine(s.DataPath, "Player.log")));
        Assert.Equal(0, Diamonds());
        // From here purchases succeed, and Pack 500 adds exactly 500 to the empty balance.
        IAPButton.paid = true;
        s.Do("click Pack 500");
        Assert.Equal(500, Diamonds());
        s.Do("click Store", "skip", "click Free Video", "wait 1"); // closed before its end: no reward
        Assert.Equal(500, Diamonds());
        // Watched to the end, the video adds 250: 500 + 250 = 750, also shown in the diamonds
        // text.
        s.Do("click Free Video");
        Assert.Equal(750, Diamonds());
        Assert.Equal("750", Text("diamonds text"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J15_TutorialGiftAndPushGift()
    {
        Session s = Session.PastTutorial();
        // tutGift is not set here, so Play first opens the tutorial gift of 250 diamonds.
        s.Do("click Play");
        Assert.True(Shown("Dialog Gift"));
        Assert.Equal("250", Text("gift"));
        s.Do("click Got it");
        Assert.Equal(250, Diamonds());
        // A push carrying 500 reopens the Gift dialog with that amount: 250 + 500 = 750.
        s.Do("push 500");
        Assert.True(Shown("Dialog Gift"));
        Assert.Equal("500", Text("gift"));
        s.Do("click Got it");
        Assert.Equal(750, Diamonds());
        Assert.Equal("750", Text("diamonds text"));
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// Returns activeSelf of the one child under the named icon; Single throws if the icon has no
    /// child or several.
    /// </summary>
    static bool Off(string icon) => GameObject.Find(icon).transform.Cast<Transform>().Single().gameObject.activeSelf;

    [Fact]
    public void J16_InfoTogglesLinksAndTestAds()
    {
        Session s = Session.PastTutorial();
        // After Sound and Music are clicked in Info, the sfx icon's child is active and the music
        // icon's is not.
        s.Do("click Info", "click Sound", "click Music", "click FB");
        Assert.True(Off("IC_sfx"));
        Assert.False(Off("IC_music"));
        Assert.Equal("https://www.facebook.com/examplegamestudio", Engine.OpenedUrls.Last());
        // Once the package is reported installed and Info is opened again, FB opens the app link
        // instead of the web page.
        s.Do("installed com.facebook.katana", "click Main", "click Info", "click FB");
        Assert.Equal("fb://page/000000000000000", Engine.OpenedUrls.Last());
        // s.Do returns the text its commands print, which here includes the opened mail link.
        Assert.Contains("url: mailto:examplegamestudio@example.com", s.Do("click Mail"));
        // Both toggles keep their state after leaving Info and coming back.
        Assert.True(Off("IC_sfx"));
        Assert.False(Off("IC_music"));
        // Ten taps on the version label turn test ads on: _testA shows it, and MNT_tstA546 is
        // stored as 1.
        for (int i = 0; i < 10; i++)
        {
            s.Do("tap version");
        }
        Assert.Equal("TEST ADS_ENABLED", AllDialogs.instance._testA.text);
        Assert.Equal(1, PlayerPrefs.GetInt("MNT_tstA546"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J17_BannerAndInterstitialsUntilNoAds()
    {
        Session s = Session.PastTutorial();
        // The banner is up right after launch.
        Assert.True(MoPub.BannerShown);
        Board(s, 40);
        s.Do("wait 30", "click Play"); // past the first 30 s: an interstitial may show
        Assert.True(MoPub.BannerShown);
        s.Do("click Ignore", "wait 1");
        // The game over after Ignore shows exactly one ad.
        Assert.Equal(1, Ads());
        s.Do("click Back"); // back to Main within 30 s of the game over ad: no second one
        Assert.Equal(1, Ads());
        IAPButton.paid = true;
        // With purchases succeeding, NoAds takes the banner down.
        s.Do("click NoAds");
        Assert.False(MoPub.BannerShown);
        // The board is written again so that a second game over can happen.
        Board(s, 40);
        PlayerPrefsX.SetBool("isFinished0", false);
        s.Do("click Play", "click Ignore", "wait 1");
        Assert.True(CanvasContainer.instance.isGameOver());
        // The count stays at 1, so the second game over showed no ad.
        Assert.Equal(1, Ads());
        Assert.False(MoPub.BannerShown);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J18_SignInAchievementAndLeaderboardScore()
    {
        Session s = Session.PastTutorial();
        // The session is signed in from launch.
        Assert.True(Social.localUser.authenticated);
        // Score 49 with Hexagon3 left free: dropping Piece0 there scores 1 and reaches 50, which
        // reports the 50-score achievement with progress 100.
        Board(s, 49, 3);
        s.Do("click Play", "click Tip OK", "drag Piece0 Hexagon3");
        Assert.Contains("achievement ACHIEVEMENT_SCORE_50_ID_PLACEHOLDER 100", PlayGamesPlatform.Instance.Reported);
        // After the game over, LB sends the score of 50 to the leaderboard.
        s.Do("click Ignore", "wait 1", "click LB");
        Assert.Contains("score LEADERBOARD_ID_PLACEHOLDER 50", PlayGamesPlatform.Instance.Reported);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J19_AnalyticsEventsCarryTheirValues()
    {
        Session s = Session.PastTutorial();
        // Tapping Theme logs a design event naming the new theme; the Mixpanel and AppsFlyer
        // entries checked next must be in their logs by this point.
        s.Do("tap Theme");
        Assert.Contains("design Theme:light", GameAnalytics.Events);
        Assert.Contains("Removed Ads removed=False", Mixpanel.Events);
        Assert.Contains(AppsFlyer.Events, e => e.StartsWith("banner_impression"));
        SecurePlayerPrefs.SetInt("tutGift", 1, "118!giftTut");
        // With 300 diamonds stored, Reload costs 250, is logged as a resource sink and leaves 300
        // - 250 = 50.
        SecurePlayerPrefs.SetInt("_dm", 300, "13210!diamonds");
        s.Do("click Play", "click Reload");
        Assert.Contains("resource Sink diamonds 250 boost reloadBoost", GameAnalytics.Events);
        Assert.Equal(50, Diamonds());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J20_MusicFollowsSceneEffectsPlayMutesKept()
    {
        Session s = Session.PastTutorial();
        AudioSource music = AudioManager.Instance.ad;
        // Music starts muted.
        Assert.True(music.mute);
        // Score 10 with Hexagon3 free, so Piece0 can be dropped there.
        Board(s, 10, 3);
        // Music is unmuted in Info, and back on Main the main loop plays.
        s.Do("click Info", "click Music", "click Main");
        Assert.Equal("loop_main", music.clip.name);
        Assert.True(music.isPlaying && !music.mute);
        // The commands' printed output lists each sound played: the game loop and the drop effect.
        string played = s.Do("click Play", "click Tip OK", "drag Piece0 Hexagon3");
        Assert.Contains("sound: loop_game", played);
        Assert.Contains("sound: sfx_piece_dropped", played);
        Assert.Equal("loop_game", music.clip.name);
        Assert.Equal("sfx_piece_dropped", SoundsManager.Instance.adHexagons.lastPlayed.name);
        // Game over switches the music to the game-over loop, and the Ignore click plays the
        // button effect.
        s.Do("click Ignore", "wait 1");
        Assert.Equal("loop_gameover", music.clip.name);
        Assert.Equal("sfx_button", SoundsManager.Instance.adButtons.lastPlayed.name);
        // Sound is toggled in Info before a relaunch. After it the stored mutes hold: music on,
        // every effect source muted, and Play prints no sfx sound.
        s.Do("click Back", "click Info", "click Sound");
        s.Launch();
        Assert.False(AudioManager.Instance.ad.mute);
        Assert.All(SoundsManager.Instance.audiosources, a => Assert.True(a.mute));
        Assert.DoesNotContain("sound: sfx_", s.Do("click Play"));
        Assert.Empty(Engine.Errors);
    }
}
