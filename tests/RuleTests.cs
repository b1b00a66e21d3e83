// The rules the jobs rest on, each through the player's scenes with preconditions in the game's own stored data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RuleTests
{
    // A stored game of one mode, opened from Main as the player comes back to it. board: six hexagons, per
    // slot a colour digit or '.'; pieces: three "rotation:colour" or '.' (off).
    static Session Open(int mode, string board, string pieces, int score, int tunich = 0, int slices = 0,
        bool rules = false, int unlocked = 2, Action prefs = null)
    {
        Session s = Session.PastTutorial();
        SecurePlayerPrefs.SetInt("tutGift", 1, "118!giftTut");
        SecurePlayerPrefs.SetInt("unlockedMedium", unlocked > 0 ? 1 : 0, "2n7Medium");
        SecurePlayerPrefs.SetInt("unlockedHard", unlocked > 1 ? 1 : 0, "2n7Hard");
        SecurePlayerPrefs.SetInt("score" + mode, score, "!074" + mode);
        PlayerPrefs.SetInt("startFromGame", 0);
        PlayerPrefs.SetInt("shownTipFreeze", 1);
        PlayerPrefs.SetInt("currentTunich" + mode, tunich);
        PlayerPrefs.SetInt("numActiveSlices" + mode, slices);
        PlayerPrefsX.SetBool("alreadyGetTunichRules", true);
        prefs?.Invoke();
        HexagonContainer hexagons = new HexagonContainer();
        foreach (string h in board.Split(' '))
        {
            hexagons.hexagons.Add(new HexagonData { name = "Hexagon" + hexagons.hexagons.Count,
                elementsFilled = Enumerable.Range(0, 6).Where(j => h[j] != '.').ToList(),
                elementsFilledColors = h.Select(c => c == '.' ? 100 : c - '0').ToList() });
        }
        PieceContainer container = new PieceContainer();
        foreach (string p in pieces.Split(' '))
        {
            int[] rc = p == "." ? new[] { 100, 100 } : p.Split(':').Select(int.Parse).ToArray();
            container.pieces.Add(new PieceData { name = "Piece" + container.pieces.Count, isOn = p != ".", rotationIndex = rc[0], indexSpriteColor = rc[1] });
        }
        s.SaveBoard(mode, hexagons, container);
        s.Launch();
        GameSettings.tunichRules = rules;
        s.Do("tap " + new[] { "Easy", "Medium", "Hard" }[mode], "click Play");
        return s;
    }

    static GameController Controller => Session.Find<GameController>("GameController");
    static int Score => Session.Find<Score>("Score").GetScore();
    static string Diamonds => GameObject.Find("diamonds text").GetComponent<Text>().text;
    static string ActiveTunich => GameObject.Find("Tunich").transform.Cast<Transform>().Single(t => t.gameObject.activeSelf && t.name.StartsWith("tunich")).name;

    static string Board()
    {
        return string.Join(" ", Enumerable.Range(0, 6).Select(i => string.Concat(
            Session.Find<Hexagon>("Hexagon" + i).elementsFilledColor.Select(c => c == 100 ? "." : c.ToString()))));
    }

    // Uncomplete (mixed) 2 and 4 slices, one-colour 5, 1 and 3 slices, one clear; and sparser boards.
    const string Mixed = "01.... 0123.. 11111. 2..... ...... 333...";
    const string Few = "01.... 3..... 4444.. ...... ...... ......";
    const string Sparse = "01.... ...... 2..... ...... ...... ......";

    // Bomb: the tunich of each mode/size (full at start), the hexagons it chooses (uncomplete ones by most
    // slices, then one-colour ones by fewest, never clear ones), the points they give (slices x 1/2/4 per
    // mode, x multiply under tunichRules) and the next tunich.
    [Theory]
    [InlineData(0, 0, false, Mixed, "tunich1>tunich2", "1", 4)]
    [InlineData(0, 1, false, Mixed, "tunich2>tunich3", "01", 6)]
    [InlineData(0, 2, false, Sparse, "tunich3>tunich3", "02", 3)]
    [InlineData(1, 0, false, Few, "tunich3>tunich4", "012", 14)]
    [InlineData(1, 1, false, Mixed, "tunich4>tunich6", "0135", 20)]
    [InlineData(1, 2, false, Mixed, "tunich6>tunich6", "012345", 30)]
    [InlineData(2, 0, false, Mixed, "tunich6>tunich6", "012345", 60)]
    [InlineData(0, 0, true, Mixed, "tunich6>tunich6", "012345", 45)]
    public void BombChoosesHexagonsPerModeAndTunich(int mode, int tunich, bool rules, string board, string tunichs, string chosen, int points)
    {
        string[] names = tunichs.Split('>');
        int size = names[0][6] - '0';
        Session s = Open(mode, board, ". . .", 1, tunich, size, rules, prefs: () => PlayerPrefs.SetInt("OBMENO_mtply0", 3));
        try
        {
            Assert.Equal(names[0], ActiveTunich);
            s.Do("tap Tunich");
            Assert.Equal(chosen, string.Concat(Controller.GetHexagonsToExplode().Select(h => h.name.Substring(7)).OrderBy(n => n)));
            s.Do("wait 3");
            Assert.Equal(string.Join(" ", board.Split(' ').Select((h, i) => chosen.Contains((char)('0' + i)) ? "......" : h)), Board());
            Assert.Equal(1 + points, Score);
            Assert.Equal(names[1], ActiveTunich);
            Assert.Empty(Engine.Errors);
        }
        finally
        {
            GameSettings.tunichRules = false;
        }
    }

    // New pieces when the last one is placed: score <= 25 all three fit, <= 50 two, above one (the others
    // take any rotation; with this seed they miss the only free orientation, 0).
    [Theory]
    [InlineData(24, 3)]
    [InlineData(49, 2)]
    [InlineData(50, 1)]
    public void NewPiecesFitByScore(int score, int fit)
    {
        Session s = Open(0, ".0120. .01201 .01201 .01201 .01201 .01201", "5:0 . .", score);
        s.Do("drag Piece0 Hexagon0");
        Assert.Equal(score + 1, Score);
        Assert.Equal(new[] { 0, 0, 0, 0, 0, 0 }, Controller.freeSlots);
        List<Piece> pieces = Controller._pieces.Select(p => p.GetComponent<Piece>()).ToList();
        Assert.All(pieces, p => Assert.True(p.isOn));
        Assert.Equal(fit, pieces.Count(p => p.rotationIndex == 0));
        Assert.Empty(Engine.Errors);
    }

    // After Piece0 goes into Hexagon0, Piece1 (orientation 0) fits nowhere.
    const string Stuck = "0..... 0..... 0..... 0..... 0..... 0.....";

    static string ActiveDialog()
    {
        return AllDialogs.instance.dialogs.Where(d => d.activeSelf).Select(d => d.name).SingleOrDefault();
    }

    // No moves left: with the bomb ready the hand points at it and no dialog opens; after a used second
    // chance the no-moves dialog; otherwise (a rewarded video is loaded) the second-chance dialog.
    [Theory]
    [InlineData(true, false, null)]
    [InlineData(false, true, "Dialog NoMoves")]
    [InlineData(false, false, "Dialog SecondChance")]
    public void NoMovesLeft(bool bombReady, bool usedSecondChance, string dialog)
    {
        Session s = Open(0, Stuck, "1:1 0:1 .", 5, 0, bombReady ? 1 : 0, prefs: () => PlayerPrefsX.SetBool("usedSc0", usedSecondChance));
        Assert.Null(ActiveDialog());
        s.Do("drag Piece0 Hexagon0");
        Assert.True(Controller.isToGameOver());
        Assert.Equal(dialog, ActiveDialog());
        Assert.Equal(bombReady, GameObject.Find("Tunich").GetComponent<Tunich>().hand.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    // Game over unlocks Medium at 500 in Easy and Hard at 1000 in Medium (score after the last slice: stored
    // score + 1 x the mode's factor); Play Level opens Game in the unlocked mode.
    [Theory]
    [InlineData(0, 498, 0, null)]
    [InlineData(0, 499, 0, "unlockedMedium")]
    [InlineData(1, 997, 1, null)]
    [InlineData(1, 998, 1, "unlockedHard")]
    public void GameOverUnlocksNextMode(int mode, int score, int unlocked, string key)
    {
        Session s = Open(mode, Stuck, "1:1 0:1 .", score, unlocked: unlocked, prefs: () => PlayerPrefsX.SetBool("usedSc" + mode, true));
        s.Do("drag Piece0 Hexagon0", "wait 2");
        Assert.True(CanvasContainer.instance.isGameOver());
        Assert.Equal(score + mode + 1, Controller.lastScore);
        Assert.Equal(key != null, GameObject.Find("Dialog Unlocked") != null);
        Assert.Equal(key == null ? 0 : 1, SecurePlayerPrefs.GetInt(mode == 0 ? "unlockedMedium" : "unlockedHard", mode == 0 ? "2n7Medium" : "2n7Hard"));
        if (key != null)
        {
            Assert.Equal(mode, Session.Find<LabelTextLevel>("titleUnlocked").level);
            s.Do("click Play Level", "wait 1");
            Assert.Equal("Game", s.Scene);
            Assert.Equal(mode + 1, Constants.mode);
            Assert.NotNull(GameObject.Find(mode == 0 ? "tunich3" : "tunich6"));
        }
        Assert.Empty(Engine.Errors);
    }

    // Reload: free once after the freeze tip, then 250 diamonds for three new placeable pieces, then with
    // fewer than 250 the store opens.
    [Fact]
    public void ReloadCostsDiamondsOrIsFreeAfterTip()
    {
        Session s = Open(0, Stuck, "1:1 0:1 .", 5, prefs: () =>
        {
            PlayerPrefs.SetInt("shownTipFreeze", 0);
            SecurePlayerPrefs.SetInt("_dm", 260, "13210!diamonds");
        });
        Assert.Equal("Dialog Tip", ActiveDialog());
        Assert.Equal("Free", GameObject.Find("reload cost").GetComponent<Text>().text);
        foreach (string paid in new[] { "260", "10" })
        {
            s.Do("click Tip OK", "click Reload", "wait 1");
            Assert.Equal(paid, Diamonds);
            Assert.Equal("250", GameObject.Find("reload cost").GetComponent<Text>().text);
            Assert.All(Controller._pieces, p => Assert.Contains(p.GetComponent<Piece>().rotationIndex, Controller.freeSlots));
            Assert.All(Controller._pieces, p => Assert.True(p.GetComponent<Piece>().isOn));
        }
        Assert.Equal(10, SecurePlayerPrefs.GetInt("_dm", "13210!diamonds"));
        s.Do("click Reload");
        Assert.Equal("Dialog Store", ActiveDialog());
        Assert.Equal("10", Diamonds);
        Assert.Empty(Engine.Errors);
    }

    // The stored free-video cooldown: only a time ahead (today, or tomorrow near midnight) within 7300 s
    // counts; yesterday, earlier today, beyond 7300 s or two days ahead clear it and the store offers the video.
    [Theory]
    [InlineData(-86400, false)]
    [InlineData(-600, false)]
    [InlineData(3600, true)]
    [InlineData(10800, false)]
    [InlineData(172800, false)]
    public void FreeVideoCooldown(int offset, bool waiting)
    {
        Session s = new Session();
        DateTime at = DateTime.Now.AddSeconds(offset);
        PlayerPrefsX.SetVector3("dateVideo", new Vector3(at.Year, at.Month, at.Day));
        PlayerPrefsX.SetVector3("dateHour", new Vector3(at.Hour, at.Minute, at.Second));
        s.Launch();
        s.Do("click Store");
        if (waiting)
        {
            Assert.InRange(Timer.Instance.Time_left_seconds, 3590, 3600);
        }
        else
        {
            Assert.Equal(0, Timer.Instance.Time_left_seconds);
            Assert.Equal(0, PlayerPrefs.GetFloat("dateVideo_x"));
        }
        Assert.Equal(!waiting, GameObject.Find("Free Video") != null);
        Assert.Empty(Engine.Errors);
    }

    // A board left mid-game is saved to its mode's files on Back and comes back as it was; another mode
    // keeps its own board.
    [Fact]
    public void BoardSavedAndLoadedPerMode()
    {
        Session s = Open(0, "0123.. 01.... 111... ...... ...... 4.....", "5:2 3:4 .", 5);
        s.Do("drag Piece0 Hexagon0", "click Back");
        Assert.Equal("Main", s.Scene);
        HexagonContainer hexagons = JsonUtility.FromJson<HexagonContainer>(File.ReadAllText(Path.Combine(s.DataPath, "hexagons0.json")));
        PieceContainer pieces = JsonUtility.FromJson<PieceContainer>(File.ReadAllText(Path.Combine(s.DataPath, "pieces0.json")));
        Assert.Equal(new[] { 0, 1, 2, 3, 5 }, hexagons.hexagons[0].elementsFilled);
        Assert.Equal(new[] { 0, 1, 2, 3, 100, 2 }, hexagons.hexagons[0].elementsFilledColors);
        Assert.Equal("100/100/False 3/4/True 100/100/False", string.Join(" ", pieces.pieces.Select(p => p.rotationIndex + "/" + p.indexSpriteColor + "/" + p.isOn)));
        s.Do("tap Hard", "click Play");
        Assert.Equal("...... ...... ...... ...... ...... ......", Board());
        s.Do("click Back", "tap Easy", "click Play");
        Assert.Equal("0123.2 01.... 111... ...... ...... 4.....", Board());
        Assert.Equal(6, Score);
        Piece piece1 = GameObject.Find("Piece1").GetComponent<Piece>();
        Assert.True(piece1.isOn && piece1.rotationIndex == 3 && piece1.indexSpriteColor == 4);
        Assert.Empty(Engine.Errors);
    }

    // SecurePlayerPrefs: a value sits as a DES cipher under the MD5 of its key; the game reads it with its
    // password and writes it back encrypted; another password fails (GetString "", GetInt throws).
    [Fact]
    public void SecurePrefsEncryptedUnderMd5Key()
    {
        Session s = Session.PastTutorial();
        string md5 = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes("_dm")));
        PlayerPrefs.SetString(md5, "rlVcjlivn2vlprpVciYuTA==");
        s.Launch();
        Assert.Equal("300", Diamonds);
        Assert.Equal("", SecurePlayerPrefs.GetString("_dm", "901074!bestScore0"));
        Assert.Throws<FormatException>(() => SecurePlayerPrefs.GetInt("_dm", "901074!bestScore0"));
        s.Do("click Store", "click Free Video", "wait 1");
        Assert.Equal("550", Diamonds);
        Assert.False(PlayerPrefs.HasKey("_dm"));
        Assert.DoesNotContain("550", PlayerPrefs.GetString(md5));
        Assert.Equal(550, SecurePlayerPrefs.GetInt("_dm", "13210!diamonds"));
        Assert.Empty(Engine.Errors);
    }

    // The back key in Game for each dialog of AllDialogs (index 0..7) and with none open.
    [Theory]
    [InlineData("ShowPause", null)]
    [InlineData("ShowNoMoves", "Dialog NoMoves")]
    [InlineData("ShowStore", null)]
    [InlineData("ShowSecondChance", "Dialog SecondChance")]
    [InlineData("ShowGift", null)]
    [InlineData("ShowTipFreeze", null)]
    [InlineData("ShowTipDiamonds", null)]
    [InlineData("ShowTestAds", "Dialog TestAds")]
    [InlineData(null, "Dialog Pause")]
    public void BackKeyPerDialog(string show, string after)
    {
        Session s = Session.PastTutorial();
        s.Do("click Play");
        if (show != "ShowGift")
        {
            s.Do("click Got it", "wait 1");
            if (show != null)
            {
                AllDialogs.instance.SendMessage(show);
                Assert.NotNull(ActiveDialog());
            }
        }
        s.Do("back");
        Assert.Equal(after, ActiveDialog());
        Assert.Equal("250", Diamonds);
        Assert.Empty(Engine.Errors);
    }
}
