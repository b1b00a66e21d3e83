// One short test a job J1..J10 of JOBS.md (launch, tutorial, modes, play, theme, the board), through the player's scenes and commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Runs the main play paths through a Session: the first launch and the tutorial, locked modes,
/// mode selection, theme, dragging pieces, completed hexagons, the tunich bomb, reload, and pieces
/// that fit nowhere. Tests write stored prefs and board files first, then call Launch so the game
/// reads them, then drive it with text commands. They check scene objects, stored files and
/// Engine.Errors. Board starts from the shipped board files and lets each test change them with
/// Fill and Put before saving them for one mode.
/// </summary>
public class PlayJobTests
{
    [Fact]
    public void J1_FirstLaunchOpensTutorialThenMain()
    {
        Session s = new Session();
        Assert.Equal("Tutorial", s.Scene);
        // The second start goes to Main instead of the tutorial.
        s.Launch();
        Assert.Equal("Main", s.Scene);
        Assert.Empty(UnityEngine.Engine.Errors);
    }

    static string Text(string name) => Session.Find<Text>(name).text;
    static Hexagon Hex(int i) => Session.Find<Hexagon>("Hexagon" + i);
    static Piece Pc(int i) => Session.Find<Piece>("Piece" + i);
    /// <summary>
    /// The score comes from the Score component rather than from its text.
    /// </summary>
    static int Score() => Session.Find<Score>("Score").GetScore();
    /// <summary>
    /// A piece counts as shaking when the Animator under its ElementController last received the
    /// "shake" trigger.
    /// </summary>
    static bool Shaking(int i) => Pc(i).GetComponentInChildren<ElementController>().GetComponent<Animator>().lastTrigger == "shake";

    // Writes the board of a mode as the game saves it: hexagons{mode}.json / pieces{mode}.json.
    static void Board(Session s, int mode, Action<HexagonContainer, PieceContainer> edit)
    {
        // Starting from the shipped files keeps the hexagons' and pieces' names and counts before
        // edit changes them.
        string shipped = Engine.StreamingAssetsPath;
        HexagonContainer h = JsonUtility.FromJson<HexagonContainer>(File.ReadAllText(Path.Combine(shipped, "hexagons.json")));
        PieceContainer p = JsonUtility.FromJson<PieceContainer>(File.ReadAllText(Path.Combine(shipped, "pieces.json")));
        // edit changes the containers in place, and SaveBoard then stores them as the given mode's
        // board.
        edit(h, p);
        s.SaveBoard(mode, h, p);
    }

    static void Fill(HexagonData h, params int[] colours)
    {
        // Fills slots 0..n-1 in order, slot k with colours[k]. For example, Fill(h, 2, 2, 2, 2, 2)
        // fills slots 0-4 with colour 2 and leaves slot 5. elementsFilledColors must already hold
        // an entry at each index, or the assignment throws.
        for (int slot = 0; slot < colours.Length; slot++)
        {
            h.elementsFilled.Add(slot);
            h.elementsFilledColors[slot] = colours[slot];
        }
    }

    static void Put(PieceData p, int rotation, int colour)
    {
        // Sets the piece's rotation and colour and turns it on.
        p.rotationIndex = rotation;
        p.indexSpriteColor = colour;
        p.isOn = true;
    }

    [Fact]
    public void J2_TutorialRunsThroughToGameAndReplayShowsBack()
    {
        Session s = new Session();
        TypeWriter writer = Session.Find<TypeWriter>("message");
        // The first, forced tutorial has no back button; the end of this test opens the tutorial
        // from Info, where the button is present.
        Assert.Null(GameObject.Find("backButton"));
        // The wait lets the type writer finish, so the whole first message is shown.
        s.Do("wait 6");
        Assert.Equal(writer.messages[0].ToString(), Text("message"));
        // Piece0 into Hexagon4 fills slot 0 and Piece1 into Hexagon0 fills slot 3.
        s.Do("click TutorialButton", "wait 6", "drag Piece0 Hexagon4", "drag Piece1 Hexagon0", "drag Piece2 Hexagon3");
        Assert.Equal(new[] { 0 }, Hex(4).elementsFilled);
        Assert.Equal(new[] { 3 }, Hex(0).elementsFilled);
        // In the later steps the drops into Hexagon5 and then Hexagon2 leave both empty, and the
        // bomb appears.
        s.Do("wait 6", "click TutorialButton", "wait 8", "drag Piece0 Hexagon5");
        Assert.Empty(Hex(5).elementsFilled);
        s.Do("wait 8", "drag Piece0 Hexagon2", "wait 8");
        Assert.Empty(Hex(2).elementsFilled);
        Assert.NotNull(GameObject.Find("bomb"));
        // Tapping the tunich leaves exactly two hexagons with filled slots, and the button moves
        // on to its third text.
        s.Do("click TutorialButton", "wait 6", "tap Tunich", "wait 3");
        Assert.Equal(2, Enumerable.Range(0, 6).Count(i => Hex(i).elementsFilled.Count > 0));
        Assert.Equal(Session.Find<TextTutorialButton>("TutorialButton text").texts[2].ToString(), Text("TutorialButton text"));
        s.Do("click TutorialButton");
        Assert.Equal("Game", s.Scene);

        // After Launch, the tutorial opened from Info has backButton, and it leads back to Info.
        s.Launch();
        s.Do("click Info", "click Tutorial");
        Assert.Equal("Tutorial", s.Scene);
        s.Do("click backButton");
        Assert.Equal("Info", s.Scene);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J3_LockedMediumShowsItsScoreUntilEasyBestReachesIt()
    {
        Session s = Session.PastTutorial();
        // With no Easy best stored, tapping Medium opens the locked dialog showing the needed 500,
        // and the mode stays 0.
        s.Do("tap Medium");
        Assert.NotNull(GameObject.Find("Dialog Locked"));
        Assert.Equal("500", Text("scoreValue"));
        Assert.Equal(0, Constants.mode);
        Assert.False(Session.Find<ModeSelectorHandler>("ModeConainer").selected[1].activeSelf);

        // An Easy best of 500 reaches the unlock score. Medium's own best, 42, is shown once
        // Medium is selected.
        SecurePlayerPrefs.SetInt("_bs0", 500, "901074!bestScore0");
        SecurePlayerPrefs.SetInt("_bs1", 42, "901074!bestScore1");
        // Launch reloads Main so the new bests are read.
        s.Launch();
        s.Do("tap Medium");
        Assert.Null(GameObject.Find("Dialog Locked"));
        Assert.Equal(1, Constants.mode);
        Assert.True(Session.Find<ModeSelectorHandler>("ModeConainer").selected[1].activeSelf);
        Assert.Equal("42", Text("BestScore"));
        Assert.Empty(Engine.Errors);
    }

    [Theory]
    [InlineData("Easy", 0, "tunich1")]
    [InlineData("Medium", 1, "tunich3")]
    [InlineData("Hard", 2, "tunich6")]
    public void J4_PlayOpensGameInTheSelectedMode(string button, int mode, string tunich)
    {
        Session s = Session.PastTutorial();
        // Both modes are unlocked so every button can be tapped. Each mode's score is 7 + mode,
        // for example Hard: 9.
        SecurePlayerPrefs.SetInt("unlockedMedium", 1, "2n7Medium");
        SecurePlayerPrefs.SetInt("unlockedHard", 1, "2n7Hard");
        SecurePlayerPrefs.SetInt("score" + mode, 7 + mode, "!074" + mode);
        s.Launch();
        s.Do("tap " + button, "click Play");
        Assert.Equal("Game", s.Scene);
        Assert.Equal(mode, Constants.mode);
        // Each mode opens on its own first tunich: Easy tunich1, Medium tunich3, Hard tunich6.
        Assert.NotNull(GameObject.Find(tunich));
        Assert.Equal((7 + mode).ToString(), Text("Score"));
        // Opening a game writes that mode's hexagons file to the data path.
        Assert.True(File.Exists(Path.Combine(s.DataPath, "hexagons" + mode + ".json")));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J5_ThemeSwitchRecoloursAndIsKept()
    {
        Session s = Session.PastTutorial();
        // The theme starts at 1. The Constants colour tables are indexed by theme, so index 0 is
        // checked after the switch.
        Assert.Equal(1, Constants.theme);
        s.Do("tap Theme");
        Assert.Equal(0, Constants.theme);
        Assert.Equal(Constants.uiCup[0], Session.Find<Text>("txt level").color);
        Assert.Equal(Constants.uiDiamonds[0], Session.Find<Text>("diamonds text").color);
        Assert.Equal(Constants.uiLabelModeOFF[0], Session.Find<Text>("txt Medium").color);
        Assert.Equal("theme_light", Session.Find<SpriteRenderer>("Theme").sprite.name);

        // After Launch, theme 0 is still in use.
        s.Launch();
        Assert.Equal(0, Constants.theme);
        Assert.Equal(Constants.uiCup[0], Session.Find<Text>("BestScore").color);
        // Got it closes the gift dialog, and the theme switch in Pause turns it back to 1.
        s.Do("click Play", "click Got it", "click Pause", "click Theme");
        Assert.Equal(1, Constants.theme);
        Assert.Equal(Constants.gpCurrentScoreColor[1], Session.Find<Text>("Score").color);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J6_DragScoresOnAFreeSlotAndReturnsFromATakenOne()
    {
        Session s = Session.PastTutorial();
        SecurePlayerPrefs.SetInt("unlockedMedium", 1, "2n7Medium");
        // Medium's board comes from the shipped file, with pieces at rotations 0, 0 and 3 and
        // colours 0, 1 and 2.
        Board(s, 1, (h, p) => { Put(p.pieces[0], 0, 0); Put(p.pieces[1], 0, 1); Put(p.pieces[2], 3, 2); });
        s.Launch();
        s.Do("tap Medium", "click Play", "click Got it", "drag Piece0 Hexagon0");
        // One slice in Medium gives 2 points.
        Assert.Equal(2, Score());
        Assert.True(Hex(0).GetComponentInChildren<SlicesController>().slices[0].activeSelf);
        Vector3 home = Pc(1).transform.position;
        // Hexagon0's slot 0 is now taken, so Piece1, also at rotation 0, goes back to its home
        // position, still on, and the score stays 2.
        s.Do("drag Piece1 Hexagon0");
        Assert.Equal(2, Score());
        Assert.Equal(home, Pc(1).transform.position);
        Assert.True(Pc(1).isOn);
        // Each of the two drops adds 2: 2 + 2 + 2 = 6. All three pieces are on afterwards because
        // placing the last one brings new ones.
        s.Do("drag Piece1 Hexagon1", "drag Piece2 Hexagon0");
        Assert.Equal(6, Score());
        Assert.True(Pc(0).isOn && Pc(1).isOn && Pc(2).isOn);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J7_CompletedHexagonExplodesAndScores()
    {
        Session s = Session.PastTutorial();
        Board(s, 0, (h, p) =>
        {
            // Hexagon0 holds colour 2 in slots 0-4, and Hexagon1 holds the mixed colours 0, 1, 0,
            // 1, 0; Piece0 and Piece1 at rotation 5 fill the missing slot of each.
            Fill(h.hexagons[0], 2, 2, 2, 2, 2);
            Fill(h.hexagons[1], 0, 1, 0, 1, 0);
            Put(p.pieces[0], 5, 2);
            Put(p.pieces[1], 5, 1);
            Put(p.pieces[2], 3, 0);
        });
        s.Launch();
        // The one-colour hexagon clears: score 10, 25 diamonds earned, one tunich slice, and the
        // bomb shown.
        s.Do("click Play", "click Got it", "drag Piece0 Hexagon0", "wait 1");
        Assert.Empty(Hex(0).elementsFilled);
        Assert.Equal(10, Score());
        Assert.Equal(25, CounterCompletedHexagons.instance.TotalDiamondsEarned);
        Assert.Equal(1, Session.Find<Tunich>("Tunich").numbersOfActiveSlices);
        Assert.NotNull(GameObject.Find("bomb"));
        // The mixed hexagon also clears but gives only 5 points and no diamonds: 10 + 5 = 15, and
        // the diamonds stay at 25.
        s.Do("drag Piece1 Hexagon1", "wait 1");
        Assert.Empty(Hex(1).elementsFilled);
        Assert.Equal(15, Score());
        Assert.Equal(25, CounterCompletedHexagons.instance.TotalDiamondsEarned);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J8_TappingTheFullBombExplodesHexagonsAndScores()
    {
        Session s = Session.PastTutorial();
        SecurePlayerPrefs.SetInt("score0", 30, "!074" + 0);
        // Stored tunich index 1 with 2 active slices; with this stored state Launch opens Game
        // directly.
        PlayerPrefs.SetInt("currentTunich0", 1);
        PlayerPrefs.SetInt("numActiveSlices0", 2);
        // Hexagon0 holds 2 slices, Hexagon1 holds 3 and Hexagon2 holds 1.
        Board(s, 0, (h, p) => { Fill(h.hexagons[0], 0, 1); Fill(h.hexagons[1], 0, 1, 2); Fill(h.hexagons[2], 0); });
        s.Launch();
        Assert.Equal("Game", s.Scene);
        s.Do("click Got it");
        // Every slice of tunich2 is at full scale, so the bomb is ready.
        Assert.All(Session.Find<TunichSlicerHandler>("tunich2").slices, slice => Assert.Equal(Vector3.one, slice.transform.localScale));
        // The bomb clears Hexagon0 and Hexagon1 and leaves Hexagon2's single slice: 30 + 2 + 3 =
        // 35. The tunich moves to index 2, tunich3.
        s.Do("tap Tunich", "wait 3");
        Assert.Empty(Hex(0).elementsFilled);
        Assert.Empty(Hex(1).elementsFilled);
        Assert.Single(Hex(2).elementsFilled);
        Assert.Equal(35, Score());
        Assert.Equal(2, Session.Find<Tunich>("Tunich").currentTunich);
        Assert.NotNull(GameObject.Find("tunich3"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J9_ReloadTakes250DiamondsOrOpensTheStore()
    {
        Session s = Session.PastTutorial();
        s.Do("click Play", "click Got it");
        // The gift gives 250 diamonds, exactly the price of one reload.
        Assert.Equal("250", Text("diamonds text"));
        // The three pieces' rotations and colours are captured so the test can see that the reload
        // changed them.
        string before = string.Join(",", Enumerable.Range(0, 3).Select(i => Pc(i).rotationIndex + "/" + Pc(i).indexSpriteColor));
        // Reload spends 250: 250 - 250 = 0. All three pieces are replaced and on, and no store
        // opens.
        s.Do("click Reload", "wait 1");
        Assert.Equal("0", Text("diamonds text"));
        Assert.True(Pc(0).isOn && Pc(1).isOn && Pc(2).isOn);
        Assert.NotEqual(before, string.Join(",", Enumerable.Range(0, 3).Select(i => Pc(i).rotationIndex + "/" + Pc(i).indexSpriteColor)));
        Assert.Null(GameObject.Find("Dialog Store"));
        // With 0 diamonds, Reload opens the store and spends nothing.
        s.Do("click Reload");
        Assert.NotNull(GameObject.Find("Dialog Store"));
        Assert.Equal("0", Text("diamonds text"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void J10_PiecesThatFitNowhereShakeAndTheTipShowsOnce()
    {
        Session s = Session.PastTutorial();
        SecurePlayerPrefs.SetInt("tutGift", 1, "118!giftTut");
        Board(s, 0, (h, p) =>
        {
            // Every hexagon has slot 0 taken, so Piece0 at rotation 0 fits nowhere, while
            // rotations 1 and 2 still fit.
            foreach (HexagonData hexagon in h.hexagons) Fill(hexagon, 0);
            Put(p.pieces[0], 0, 0);
            Put(p.pieces[1], 1, 1);
            Put(p.pieces[2], 2, 2);
        });
        s.Launch();
        s.Do("click Play");
        // Opening the board shows the tip and shakes only Piece0. The show command prints
        // "(shaking)" for such a piece.
        Assert.NotNull(GameObject.Find("Dialog Tip"));
        Assert.True(Shaking(0));
        Assert.False(Shaking(1) || Shaking(2));
        Assert.Contains("(shaking)", s.Do("show Piece0"));
        Assert.DoesNotContain("(shaking)", s.Do("show Piece1"));
        // After the tip, forceReload appears and the reload cost shows its free text.
        s.Do("click Tip OK");
        Assert.NotNull(GameObject.Find("forceReload"));
        Assert.Equal(Session.Find<ReloadCostColor>("reload cost").free.ToString(), Text("reload cost"));
        // Piece1 fills slot 1 of Hexagon0. Piece0 still shakes, and the tip does not open again.
        s.Do("drag Piece1 Hexagon0");
        Assert.Contains(1, Hex(0).elementsFilled);
        Assert.True(Shaking(0));
        Assert.Null(GameObject.Find("Dialog Tip"));
        // The free reload spends nothing from 0 diamonds and opens no store. Afterwards
        // forceReload is hidden and the cost is back to 250.
        s.Do("click Reload", "wait 1");
        Assert.Equal("0", Text("diamonds text"));
        Assert.Null(GameObject.Find("Dialog Store"));
        Assert.Null(GameObject.Find("forceReload"));
        Assert.Equal("250", Text("reload cost"));
        Assert.Empty(Engine.Errors);
    }
}
