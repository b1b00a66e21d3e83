/*
 * Runs one round of a hexagon-and-pieces puzzle in a Unity scene. Awake restores saved settings
 * and board data, then Start either resets a finished round or deals the pieces and checks at once
 * for a stuck board. Hexagon and piece objects register into _hexagons and _pieces through the
 * static Create methods. Every generator rebuilds freeSlots from the hexagons' placeable
 * orientations before it assigns rotations and colours, and the shake, game-over and
 * explode-selection logic read those shared lists. PlayerPrefs keys ending in Constants.mode keep
 * progress per mode, and Save writes them on pause and on quit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Exactly one instance must sit on a GameObject named GameController, because the static Create
/// methods find it with GameObject.Find by that name and add new objects to its lists.
/// </summary>
public class GameController : MonoBehaviour
{

    /// <summary>
    /// Board hexagons in registration order, and CreateHexagon appends to this list. Awake replaces
    /// it with a fresh empty list just before Load runs.
    /// </summary>
    public List<GameObject> _hexagons;
    /// <summary>
    /// Pieces in hand, filled by CreatePiece. Index i pairs with positionPiecesIN[i] and
    /// positionPiecesOUT[i], so the move and generation loops assume at most three entries. Unlike
    /// _hexagons, Awake does not clear this list.
    /// </summary>
    public List<GameObject> _pieces;
    /// <summary>
    /// Off-screen start points, each the matching IN slot shifted right by xOutDelta. With the
    /// default of 400 they sit at x = 300, 400 and 500.
    /// </summary>
    public List<Vector3> positionPiecesOUT;
    /// <summary>
    /// Resting slots for the three pieces, which Awake builds at y = -250 and x = -100, 0 and 100.
    /// </summary>
    public List<Vector3> positionPiecesIN;
    /// <summary>
    /// Read only in Awake, when positionPiecesOUT is built, so changing it later does not move
    /// positions already computed.
    /// </summary>
    public float xOutDelta = 400;
    /// <summary>
    /// Awake takes these paths from JsonHandler, and both Load and Save pass them to SaveData, so
    /// they must be set before Load runs.
    /// </summary>
    public string dataPathHexagons = string.Empty;
    public string dataPathPieces = string.Empty;

    public const string hexagonPath = "Prefabs/Hexagon";
    public const string piecePath = "Prefabs/Piece";

    public GameObject pContainer;
    public GameObject hexContainer;
    public GameObject tunich;
    public GameObject score;

    /// <summary>
    /// Awake and ResetGame set this to true. While it is true and some piece is on, Generate
    /// regenerates the existing pieces instead of dealing new ones.
    /// </summary>
    public bool isStart = false;
    /// <summary>
    /// Multiset of orientations the hexagons can accept right now, with one entry per placeable
    /// slot, so a value may repeat. Every generator clears and refills it, and the shake checks
    /// consume copies of it.
    /// </summary>
    public List<int> freeSlots;

    public GameObject ScoreAnim;

    /// <summary>
    /// Number of colours in play. Pieces draw indexSpriteColor from 0 up to numbersColor - 1.
    /// </summary>
    [SerializeField]
    public int numbersColor;


    public GameObject refresh;
    /// <summary>
    /// Hexagons chosen by ChooseHexagonToExplode. GetHexagonsToExplode hands out this same list
    /// object. ResetGame clears it in place, but ChooseHexagonToExplode swaps in a new list.
    /// </summary>
    private List<GameObject> hexagonToExplode;


    public bool canTouch;
    /// <summary>
    /// Becomes true when GameOver runs. It stops the play timer in Update and makes Start reset the
    /// round. Awake restores it from the per-mode saved flag, except in the Tutorial scene.
    /// </summary>
    private bool isFinshed;
    public int lastScore;

    /// <summary>
    /// Tracks whether the second-chance offer has been spent. Once it is true, TryGameOver skips
    /// the offer, and the value is saved per mode.
    /// </summary>
    private bool usedSecondChance;
    /// <summary>
    /// One pending free refresh. SetFreeRefresh arms it and RefreshPieces spends it.
    /// </summary>
    private bool freeRefresh;

    /// <summary>
    /// Score multiplier. AddMultiply raises it up to 7, and a new round sets it back to 1.
    /// </summary>
    public int multiply;

    public bool watchedAD;
    /// <summary>
    /// Seconds played in the current round. Update adds to it, and it is saved per mode.
    /// </summary>
    public float durationGame;

    public bool FreeRefresh { get { return freeRefresh; } }

    void Awake()
    {
        watchedAD = false;
        lastScore = 0;
        canTouch = true;
        freeRefresh = false;
        // A value other than 1 under the key without a mode suffix is used once, and the key is
        // set back to 1, so the next Awake reads the per-mode key instead. For example, a stored 3
        // gives multiply = 3 now and the per-mode value next time.
        int multiplyTemporal = PlayerPrefs.GetInt("OBMENO_mtply", 1);
        if (multiplyTemporal != 1)
        {
            PlayerPrefs.SetInt("OBMENO_mtply", 1);
            multiply = multiplyTemporal;
        }
        else
        {
            multiply = PlayerPrefs.GetInt("OBMENO_mtply" + Constants.mode, 1);
        }

        // The tutorial always starts unfinished and ignores the saved flag.
        if (SceneManager.GetActiveScene().name == "Tutorial")
        {
            isFinshed = false;
        }
        else {
            isFinshed = PlayerPrefsX.GetBool("isFinished" + Constants.mode, false);
        }

        hexagonToExplode = new List<GameObject>();
        freeSlots = new List<int>();
        isStart = true;
        positionPiecesIN = new List<Vector3>() { new Vector3(-100, -250, 0), new Vector3(0, -250, 0), new Vector3(100, -250, 0) };
        positionPiecesOUT = new List<Vector3>() { new Vector3(positionPiecesIN[0].x + xOutDelta, -250, 0), new Vector3(positionPiecesIN[1].x + xOutDelta, -250, 0), new Vector3(positionPiecesIN[2].x + xOutDelta, -250, 0) };
        _hexagons = new List<GameObject>();

        // Both paths are fetched before Load runs at the end of Awake, because Load reads from
        // them.
        dataPathHexagons = JsonHandler.instance.GetHexagonPath();
        dataPathPieces = JsonHandler.instance.GetPiecesPath();

        usedSecondChance = PlayerPrefsX.GetBool("usedSc" + Constants.mode, false);

        durationGame = PlayerPrefs.GetFloat("durGame" + Constants.mode, 0);

        // Only the Game scene restores the colour count from saved progress. Any other scene uses
        // three colours.
        if (SceneManager.GetActiveScene().name == "Game")
        {
            SetStarNumOfColors();
        }
        else
        {
            numbersColor = 3;
        }

        // Load runs last so that every list and path above is ready first. Start runs after Awake
        // and works on the loaded board.
        Load();

    }

    // Update is called once per frame
    void Update()
    {

        // The tutorial round is never timed.
        if (SceneManager.GetActiveScene().name == "Tutorial")
        {
            return;
        }

        // Time adds up only while no dialog is open and the round is not over, so time spent
        // behind dialogs is not counted.
        if (AllDialogs.instance.isAllDeactive() && !isFinshed)
        {
            durationGame = durationGame + Time.deltaTime;
        }
    }

    /// <summary>
    /// Arms one free refresh, which the next RefreshPieces call spends.
    /// </summary>
    void SetFreeRefresh()
    {
        freeRefresh = true;
    }

    void SetStarNumOfColors()
    {
        // A stored score of 0 counts as a fresh round, so the colour count is set to its starting
        // value and saved. Otherwise the saved count is resumed, with that same starting value as
        // the fallback. The starting value is 3 under tunichRules and Constants.mode + 3
        // otherwise, so mode 2 starts with 5.
        if ((SecurePlayerPrefs.GetInt("score" + Constants.mode, "!074" + Constants.mode)) == 0)
        {
            if (GameSettings.tunichRules)
            {
                numbersColor = 3;
            }
            else
            {
                numbersColor = Constants.mode + 3;
            }
            Debug.Log("Score is 0 SET INITIAL NUM OF COLORS");
            PlayerPrefs.SetInt("numColors" + Constants.mode, numbersColor);
        }
        else
        {
            if (GameSettings.tunichRules)
            {
                numbersColor = PlayerPrefs.GetInt("numColors" + Constants.mode, 3);
            }
            else
            {
                numbersColor = PlayerPrefs.GetInt("numColors" + Constants.mode, Constants.mode + 3);
            }
            Debug.Log("Score is not 0 RESUME INITIAL NUM OF COLORS");
        }
    }

    public bool IsFinished()
    {
        return this.isFinshed;
    }

    /// <summary>
    /// Returns the live list rather than a copy.
    /// </summary>
    public List<GameObject> GetHexagonsToExplode()
    {
        return hexagonToExplode;
    }

    /// <summary>
    /// Returns true for an empty board; otherwise every hexagon must report clear.
    /// </summary>
    public bool IsBoardClear()
    {
        foreach (GameObject item in _hexagons)
        {
            if (!item.GetComponent<Hexagon>().isHexagonClear())
            {
                return false;
            }
        }
        return true;
    }

    // Use this for initialization
    void Start()
    {
        // A round saved as finished is wiped before play. Otherwise the restored pieces are dealt
        // and the board is checked at once, because a saved position may already have no legal
        // move.
        if (IsFinished())
        {
            ResetGame();
        }
        else
        {
            GenratePiecesAtStart();
            CheckIfGameOverAtStart();
        }

        if (SceneManager.GetActiveScene().name == "Game")
        {
            AllDialogs.instance.SendMessage("ShowGift");
        }


        // Places each hexagon using the name in its data, so every hexagon's data must be assigned
        // by this point.
        foreach (var item in _hexagons)
        {
            item.transform.localPosition = SetHexPosFirstLunch(item.GetComponent<Hexagon>().data.name);
        }
    }

    private void CheckIfGameOverAtStart()
    {
        if (isToGameOver())
        {
            Debug.Log("Should GameOver at Start");
            TryGameOver();
        }
        else
        {
            Debug.Log("Not to GameOver at start");
        }
    }

    private void GenratePiecesAtStart()
    {
        // Pieces are generated first. Only the Game scene then slides them in; in other scenes
        // they stay where they were generated.
        pContainer.GetComponent<PiecesController>().GeneratePieces();
        if (SceneManager.GetActiveScene().name == "Game")
        {
            MoveINPieces();
        }
    }

    /// <summary>
    /// Slides the pieces in one after another: piece i waits Constants.delay * (i + 1). With three
    /// pieces the waits are 1x, 2x and 3x the delay.
    /// </summary>
    public void MoveINPieces()
    {
        float delay;
        for (int i = 0; i < _pieces.Count; i++)
        {
            delay = Constants.delay * (i + 1);
            _pieces[i].GetComponent<Piece>().MoveIN(positionPiecesIN[i], delay);
        }
    }

    /// <summary>
    /// Sends every piece to its matching off-screen point at the same time, with no stagger.
    /// </summary>
    public void MoveOUTPieces()
    {
        for (int i = 0; i < _pieces.Count; i++)
        {
            _pieces[i].GetComponent<Piece>().MoveOUT(positionPiecesOUT[i]);
        }
    }

    public void SetNeutralSelectionToAllHexa()
    {
        foreach (GameObject item in _hexagons)
        {
            item.GetComponent<Hexagon>().SelectorNeutral();
        }
    }

    /// <summary>
    /// A pending free refresh is spent first and hides the forced-reload control. Otherwise the
    /// diamonds object is told to charge a normal refresh.
    /// </summary>
    private void RefreshPieces()
    {
        if (this.freeRefresh)
        {
            GameObject.Find("diamonds").SendMessage("RemoveForFree");
            this.freeRefresh = false;
            GameCanvas.instance.forceReload.SetActive(false);
        }
        else
        {
            GameObject.Find("diamonds").SendMessage("RemoveForRefresh");
        }
    }

    /// <summary>
    /// Tells the Refresh component to set its refresh state, then moves every piece out.
    /// </summary>
    void RefreshPiecesSecondChance()
    {
        refresh.GetComponent<Refresh>().SendMessage("SetRefresh");
        MoveOUTPieces();
    }

    /// <summary>
    /// Does nothing in the tutorial or when vibrations are off. GameSettings.vibrateAllPieces
    /// chooses between shaking the whole hand and shaking only the pieces that cannot be placed.
    /// </summary>
    public void MadeShakePieceIfSomethingNotPlaceble()
    {
        if (SceneManager.GetActiveScene().name == "Tutorial"||GameSettings.noVibrations)
        {
            return;
        }

        if (GameSettings.vibrateAllPieces)
        {
            VibrateAllPiecesIfSomethingNotPlacable();
        }
        else
        {
            VibrateOnlyPiecesNotPlaceble();
        }

    }

    void VibrateAllPiecesIfSomethingNotPlacable()
    {
        Debug.Log("search if vibrate all pieces");
        {
            bool somethingNotPlaceble = false;
            List<int> activePiecesFreeRot = new List<int>();
            foreach (GameObject item in _pieces)
            {
                if (item.GetComponent<Piece>().isOn)
                {
                    activePiecesFreeRot.Add(item.GetComponent<Piece>().rotationIndex);
                }
            }

            // With no piece switched on there is nothing to place, so any shaking stops.
            if (activePiecesFreeRot.Count == 0)
            {
                Debug.Log("VIBRATE ALL PIECES,SEARCH IF SHAKE: ALL PIECES OFF");
                StopShakePieces();
                return;
            }

            // Works on a copy so each matched orientation is used only once, while freeSlots
            // itself stays intact.
            List<int> freeSlotsLeft = new List<int>(this.freeSlots);

            // Greedy match: each active piece takes one free slot with its rotation. For example,
            // with free slots {1, 1, 4} and rotations {1, 4, 4}, the 1 and the first 4 are
            // consumed, the second 4 finds no slot, and every piece shakes.
            foreach (int idxRot in activePiecesFreeRot)
            {
                if (freeSlotsLeft.Contains(idxRot))
                {
                    Debug.Log("VIBRATE ALL PIECES,SEARCH IF SHAKE:  contains " + idxRot);
                    freeSlotsLeft.Remove(idxRot);
                }
                else
                {
                    somethingNotPlaceble = true;
                    break;
                }
            }

            if (somethingNotPlaceble)
            {
                Debug.Log("SHAKE");
                AllDialogs.instance.SendMessage("ShowTipFreeze");
                // Every entry in _pieces shakes, including pieces whose isOn is false.
                foreach (GameObject item in _pieces)
                {
                    item.GetComponentInChildren<ElementController>().Shake();
                }
            }
            else
            {
                StopShakePieces();
                return;
            }
        }

    }

    void VibrateOnlyPiecesNotPlaceble()
    {

        // Copy of freeSlots that is used up as pieces are matched.
        List<int> freeSlotsLeft = new List<int>(this.freeSlots);

        List<GameObject> activePieces = new List<GameObject>();
        foreach (GameObject item in _pieces)
        {

            // A piece counts when its GameObject is active and neither its rotationIndex nor its
            // indexSpriteColor equals 100.
            if ((item.activeSelf) && ((item.GetComponent<Piece>().rotationIndex != 100) && (item.GetComponent<Piece>().indexSpriteColor != 100)))
            {
                activePieces.Add(item);
            }
        }

        if (activePieces.Count == 0)
        {
            StopShakePieces();
            return;
        }


        List<GameObject> pieceToShake = new List<GameObject>(activePieces);

        List<GameObject> pieceToEvalPossition = new List<GameObject>();

        // Each piece whose rotation still has a free slot leaves the shake list and uses up that
        // slot. The remaining pieces go to pieceToEvalPossition.
        for (int i = 0; i < activePieces.Count; i++)
        {
            if (freeSlotsLeft.Contains(activePieces[i].GetComponent<Piece>().rotationIndex))
            {
                pieceToShake.Remove(activePieces[i]);
                freeSlotsLeft.Remove(activePieces[i].GetComponent<Piece>().rotationIndex);
            }
            else
            {
                pieceToEvalPossition.Add(activePieces[i]);
                continue;
            }
        }

        // Every active piece was matched, so nothing shakes.
        if (pieceToShake.Count == 0)
        {
            StopShakePieces();
            return;
        }

        List<int> rotPieceNotPositioned = new List<int>();
        foreach (var item in pieceToEvalPossition)
        {
            rotPieceNotPositioned.Add(item.GetComponent<Piece>().rotationIndex);
        }


        // Matched pieces that share a rotation with an unmatched piece are added back, so
        // look-alike pieces shake together. For example, with free slots {2} and rotations {2, 2,
        // 5}, the first 2 matches while the second 2 and the 5 do not. The first 2 is then
        // re-added, so all three shake.
        foreach (GameObject item in activePieces)
        {
            if ((!pieceToShake.Contains(item)) && (rotPieceNotPositioned.Contains(item.GetComponent<Piece>().rotationIndex)))
            {
                pieceToShake.Add(item);
            }
        }


        Debug.Log("SHAKE");
        AllDialogs.instance.SendMessage("ShowTipFreeze");
        foreach (GameObject item in pieceToShake)
        {
            item.GetComponentInChildren<ElementController>().Shake();
        }

    }

    /// <summary>
    /// Returns early when vibrations are off, since the shake methods return before shaking
    /// anything in that case.
    /// </summary>
    public void StopShakePieces()
    {
        if (GameSettings.noVibrations)
        {
            return;
        }

        foreach (GameObject item in _pieces)
        {
            item.GetComponentInChildren<ElementController>().StopShake();
        }
    }

    /// <summary>
    /// Stops at the first hexagon that accepts the piece.
    /// </summary>
    bool foundAPosition(GameObject p)
    {
        foreach (GameObject item in _hexagons)
        {
            if (item.GetComponent<Hexagon>().CanRecivePiece(p))
            {
                Debug.Log("FOUND PIECE " + p.name + " position in hexagon" + item.name);
                return true;
            }
        }
        Debug.Log("NOT FOUND PIECE " + p.name + " position in hexagons");
        return false;
    }

    public void PulseScore()
    {
        ScoreAnim.GetComponent<Animator>().SetTrigger("pulseScore");

    }
    #region HexagonPosition

    /// <summary>
    /// Fixed layout of six hexagons around the centre, starting with Hexagon0 at the top and going
    /// clockwise to Hexagon5 at the upper left. Any other name falls back to (-120, 60).
    /// </summary>
    public static Vector3 SetHexPosFirstLunch(string hexagonName)
    {

        float zPos = 0f;

        switch (hexagonName)
        {
            case "Hexagon0":
                return new Vector3(0, 136, zPos);
            case "Hexagon1":
                return new Vector3(120, 70, zPos);
            case "Hexagon2":
                return new Vector3(120, -70, zPos);
            case "Hexagon3":
                return new Vector3(0, -136, zPos);
            case "Hexagon4":
                return new Vector3(-120, -70, zPos);
            case "Hexagon5":
                return new Vector3(-120, 70, zPos);
            default:
                return new Vector3(-120, 60, zPos);
        }

    }
    #endregion

    /// <summary>
    /// Restarts the round in place. It resets the per-mode multiplier, second-chance and duration
    /// keys and sets the colour count back to its starting value. It then tells the tunich object,
    /// every hexagon, every piece, the score, the pieces controller and the completed-hexagon
    /// counter to reset. It does not write the score or isFinished keys itself.
    /// </summary>
    public void ResetGame()
    {
        PlayerPrefs.SetInt("OBMENO_mtply" + Constants.mode, 1);
        multiply = 1;
        usedSecondChance = false;
        watchedAD = false;
        PlayerPrefsX.SetBool("usedSc" + Constants.mode, false);

        lastScore = 0;
        if (GameSettings.tunichRules)
        {
            numbersColor = 3;
        }
        else
        {
            numbersColor = Constants.mode + 3;
        }
        durationGame = 0;
        PlayerPrefs.SetFloat("durGame" + Constants.mode, 0);
        isFinshed = false;
        canTouch = true;
        hexagonToExplode.Clear();
        isStart = true;
        freeSlots.Clear();
        tunich.SendMessage("Reset");

        foreach (GameObject item in _hexagons)
        {
            item.GetComponent<Hexagon>().Reset();
        }
        foreach (GameObject item in _pieces)
        {
            item.GetComponent<Piece>().Reset();
        }
        score.SendMessage("Reset");
        pContainer.GetComponent<PiecesController>().Reset();
        SetNeutralSelectionToAllHexa();

        StopShakePieces();
        CounterCompletedHexagons.instance.SendMessage("Reset");
    }

    /// <summary>
    /// Clears saved progress rather than scene state. Each object's data is reset through
    /// ResetHexagonData and ResetPieceData, and this mode's score, current tunich, active-slice and
    /// colour keys get their starting values. isFinshed and canTouch are left as they are.
    /// </summary>
    void ResetGameData()
    {
        lastScore = 0;
        usedSecondChance = false;
        PlayerPrefs.SetInt("OBMENO_mtply" + Constants.mode, 1);
        multiply = 1;
        PlayerPrefsX.SetBool("usedSc" + Constants.mode, false);
        durationGame = 0;
        PlayerPrefs.SetFloat("durGame" + Constants.mode, 0);
        watchedAD = false;
        if (GameSettings.tunichRules)
        {
            numbersColor = 3;
        }
        else
        {
            numbersColor = Constants.mode + 3;
        }
        foreach (GameObject item in _hexagons)
        {
            item.GetComponent<Hexagon>().ResetHexagonData();
        }
        foreach (GameObject item in _pieces)
        {
            item.GetComponent<Piece>().ResetPieceData();
        }
        SecurePlayerPrefs.SetInt("score" + Constants.mode, 0, "!074" + Constants.mode);
        PlayerPrefs.SetInt("currentTunich" + Constants.mode, 0);
        PlayerPrefs.SetInt("numActiveSlices" + Constants.mode, 0);
        CounterCompletedHexagons.instance.SendMessage("Reset");
        PlayerPrefs.SetInt("numColors" + Constants.mode, numbersColor);
    }

    /// <summary>
    /// Deactivates each piece at its off-screen point, exactly as DeativeAllThreePieces does.
    /// </summary>
    public void ResetPiecesPos()
    {
        for (int i = 0; i < _pieces.Count; i++)
        {
            _pieces[i].GetComponent<Piece>().DeactivePiece(positionPiecesOUT[i]);
        }
    }

    /// <summary>
    /// Decides how many hexagons to clear and which ones. Under tunichRules, or in any mode other
    /// than 0 and 1, all six go. Mode 0 clears currentTunich + 1 hexagons, so a currentTunich of 2
    /// gives 3. Mode 1 clears 3, 4 or 6 when currentTunich is 0, 1 or higher.
    /// </summary>
    void ChooseHexagonToExplode()
    {
        int numberOfHexagonToExplode = 6;// number of hexagons to explode, default = 6 == all hexagons explode
        if (GameSettings.tunichRules)
        {
            numberOfHexagonToExplode = 6;
        }
        else
        {
            if (Constants.mode == 0)
            {
                numberOfHexagonToExplode = tunich.GetComponent<Tunich>().currentTunich + 1;
            }
            else if (Constants.mode == 1)
            {
                if (tunich.GetComponent<Tunich>().currentTunich == 0)
                {
                    numberOfHexagonToExplode = 3;
                }
                else if (tunich.GetComponent<Tunich>().currentTunich == 1)
                {
                    numberOfHexagonToExplode = 4;
                }
                else
                {
                    numberOfHexagonToExplode = 6;
                }

            }
            else
            {
                numberOfHexagonToExplode = 6;
            }


        }
        Debug.Log("Numbers of hexagons to explode = " + numberOfHexagonToExplode);


        // Every branch below assigns a new list, so the field is non-null when the method ends.
        // Lists handed out earlier by GetHexagonsToExplode keep their old contents.
        hexagonToExplode = null;
        if (numberOfHexagonToExplode == 6)
        {
            hexagonToExplode = new List<GameObject>();
            foreach (var item in _hexagons)
            {
                hexagonToExplode.Add(item);
            }
            return;
        }

        List<GameObject> uncomplete = new List<GameObject>();
        List<GameObject> complete = new List<GameObject>();
        List<GameObject> filledBySameColor = new List<GameObject>();



        // Sorts the hexagons three ways: clear ones, which are never chosen, ones filled by a
        // single colour, and all the rest.
        foreach (var item in _hexagons)
        {
            if (item.GetComponent<Hexagon>().isHexagonClear())
            {
                complete.Add(item);
            }
            else if (item.GetComponent<Hexagon>().isElementsFilledSameColor())
            {
                filledBySameColor.Add(item);
            }
            else
            {
                uncomplete.Add(item);
            }
        }

        // When there are enough uncomplete hexagons, the most-filled ones are taken first. The >=
        // test makes a tie go to the later index; for example, fill counts [3, 5, 5] with a target
        // of 1 pick index 2.
        if (numberOfHexagonToExplode <= uncomplete.Count)
        {
            if (numberOfHexagonToExplode == uncomplete.Count)
            {
                hexagonToExplode = new List<GameObject>(uncomplete);
            }
            else {
                hexagonToExplode = new List<GameObject>();
                while (hexagonToExplode.Count != numberOfHexagonToExplode)
                {
                    int index = 0;
                    int mostFilled = 0;
                    for (int i = 0; i < uncomplete.Count; i++)
                    {
                        if (uncomplete[i].GetComponent<Hexagon>().elementsFilled.Count >= mostFilled)
                        {
                            mostFilled = uncomplete[i].GetComponent<Hexagon>().elementsFilled.Count;
                            index = i;
                        }
                    }
                    hexagonToExplode.Add(uncomplete[index]);
                    uncomplete.Remove(uncomplete[index]);
                }
            }
        }
        else
        {
            // When there are too few uncomplete hexagons, all of them go and same-colour hexagons
            // make up the difference.
            hexagonToExplode = new List<GameObject>();
            if (uncomplete.Count > 0)
            {
                foreach (var item in uncomplete)
                {
                    hexagonToExplode.Add(item);
                }
            }
            if (filledBySameColor.Count + hexagonToExplode.Count >= numberOfHexagonToExplode)
            {
                if (filledBySameColor.Count + hexagonToExplode.Count == numberOfHexagonToExplode)
                {
                    foreach (var item in filledBySameColor)
                    {
                        hexagonToExplode.Add(item);
                    }
                }
                else
                {
                    // Tops up with the fewest-filled same-colour hexagons, and the <= test makes a
                    // tie go to the later index. For example, needing 2 more from counts [2, 5, 1,
                    // 1] takes index 3, then index 2 of the shortened list.
                    while (hexagonToExplode.Count != numberOfHexagonToExplode)
                    {
                        int index = 0;
                        int fewestFilled = 100;
                        for (int i = 0; i < filledBySameColor.Count; i++)
                        {
                            if (filledBySameColor[i].GetComponent<Hexagon>().elementsFilled.Count <= fewestFilled)
                            {
                                fewestFilled = filledBySameColor[i].GetComponent<Hexagon>().elementsFilled.Count;
                                index = i;
                            }
                        }
                        hexagonToExplode.Add(filledBySameColor[index]);
                        filledBySameColor.Remove(filledBySameColor[index]);
                    }
                }
            }
            else
            {
                // Even all the same-colour hexagons fall short, so the result holds fewer hexagons
                // than the target.
                if (filledBySameColor.Count > 0)
                {
                    foreach (var item in filledBySameColor)
                    {
                        hexagonToExplode.Add(item);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds one colour unless a cap applies. Under tunichRules in modes 0 and 1, a count of exactly
    /// 3 adds no colour and raises the multiplier after 0.5 s instead, while any other count adds a
    /// colour without raising it. Under tunichRules in other modes the cap is 8, and below the cap
    /// both the multiplier and the colour count rise. Without tunichRules the cap is Constants.mode
    /// + 6 and the multiplier stays unchanged.
    /// </summary>
    void IncreseNumColors()
    {
        if (GameSettings.tunichRules)
        {
            if (Constants.mode == 0 || Constants.mode == 1)
            {
                if (numbersColor == 3)
                {
                    Debug.Log("don't ADD NEW COLOR...already all colors activedebug");
                    // Invoke finds AddMultiply by its name string, so renaming that method stops
                    // this delayed call.
                    Invoke("AddMultiply", 0.5f);
                    return;
                }
            }
            else //other modes
            {
                if (numbersColor == 8)
                {
                    Debug.Log("don't ADD NEW COLOR...already all colors activedebug");
                    return;
                }
                else
                {
                    Invoke("AddMultiply", 0.5f);
                }
            }
        }
        else
        {
            if (numbersColor == Constants.mode + 6)
            {
                Debug.Log("don't ADD NEW COLOR...already all colors activedebug");
                return;
            }
        }

        Debug.Log("ADD NEW COLOR");
        numbersColor = numbersColor + 1;

    }

    #region HexagonandPiecesCreation

    /// <summary>
    /// Loads the prefab from Resources on every call, reuses or adds a Hexagon component, and
    /// registers the instance with the controller found by name. After parenting under
    /// hexContainer, the local position is set to zero, so the position argument does not decide
    /// where the hexagon ends up; Start places it by name later.
    /// </summary>
    public static Hexagon CreateHexagon(string path, Vector3 position, Quaternion rotation)
    {
        GameObject hexagonPrefab = Resources.Load<GameObject>(path);
        GameObject instance = Instantiate(hexagonPrefab, position, rotation);
        Hexagon hex = instance.GetComponent<Hexagon>() ?? instance.AddComponent<Hexagon>();
        GameObject.Find("GameController").GetComponent<GameController>()._hexagons.Add(instance);
        instance.transform.parent = GameObject.Find("GameController").GetComponent<GameController>().hexContainer.transform;
        instance.transform.localPosition = Vector3.zero;
        return hex;
    }

    /// <summary>
    /// data is assigned only after Instantiate has returned.
    /// </summary>
    public static Hexagon CreateHexagon(HexagonData data, string path, Vector3 position, Quaternion rotation)
    {
        Hexagon hexagon = CreateHexagon(path, position, rotation);
        hexagon.data = data;
        return hexagon;
    }

    /// <summary>
    /// Instantiates at the origin, parents under pContainer and only then sets localPosition, so
    /// position is measured in pContainer's space.
    /// </summary>
    public static Piece CreatePiece(string path, Vector3 position, Quaternion rotation)
    {
        GameObject piecePrefab = Resources.Load<GameObject>(path);
        GameObject instance = Instantiate(piecePrefab, Vector3.zero, rotation);
        Piece newPie = instance.GetComponent<Piece>() ?? instance.AddComponent<Piece>();
        GameObject.Find("GameController").GetComponent<GameController>()._pieces.Add(instance);
        instance.transform.parent = GameObject.Find("GameController").GetComponent<GameController>().pContainer.transform;
        instance.transform.localPosition = position;
        return newPie;
    }

    public static Piece CreatePiece(PieceData data, string path, Vector3 position, Quaternion rotation)
    {
        Piece pie = CreatePiece(path, position, rotation);
        pie.data = data;
        return pie;
    }
    #endregion

    /// <summary>
    /// Deals a new hand, then checks against the freshly rebuilt freeSlots whether the shake hint
    /// is needed.
    /// </summary>
    public void GenereteNewThreePieces()
    {

        Generate();
        MadeShakePieceIfSomethingNotPlaceble();
    }

    void Generate()
    {
        // Every piece is first parked at its off-screen point.
        for (int i = 0; i < _pieces.Count; i++)
        {
            _pieces[i].transform.localPosition = positionPiecesOUT[i];
        }

        #region debugmode
        // Debug mode and a pressed refresh always deal an all-placeable hand. A refresh also plays
        // the discard sound and hides the tunich hand. Afterwards the Refresh state is cleared and
        // any shaking stops.
        if (Constants.debug || refresh.GetComponent<Refresh>().IsRefreshPressed())
        {
            if (refresh.GetComponent<Refresh>().IsRefreshPressed())
            {
                SoundsManager.Instance.PLAY_sound(SoundsManager.Instance.sfx_piece_discarded, SoundsManager.Instance.adGeneric);
                if (tunich.GetComponent<Tunich>().hand.activeSelf)
                {
                    tunich.GetComponent<Tunich>().hand.SetActive(false);
                }
            }
            GenerateAllPlaceble();
            refresh.GetComponent<Refresh>().Reset();

            StopShakePieces();
            return;
        }
        #endregion

        #region startgameordeactiveme
        // At round start with pieces still on, the existing pieces are regenerated with the
        // rotation and colour they already hold rather than new random ones.
        if (!areAllPiecesOff() && isStart)
        {
            freeSlots.Clear();
            foreach (GameObject item in _hexagons)
            {
                freeSlots.AddRange(item.GetComponent<Hexagon>().GetPlaceblesOrientations());
            }

            for (int i = 0; i < _pieces.Count; i++)
            {
                _pieces[i].GetComponent<Piece>().GeneratePiece(positionPiecesOUT[i]);
            }

            return;
        }
        #endregion

        #region Tutorial
        if (SceneManager.GetActiveScene().name == "Tutorial")
        {
            GenerateTutorialPieces();
            return;
        }
        #endregion

        //in this case the pieces are on the board
        #region check how many placeble pieces at time

        if (score.GetComponent<Score>().GetScore() <= Constants.limits[0])
        {
            // Difficulty rises with score. Up to Constants.limits[0], every piece is drawn from
            // the free slots; up to limits[1], at least two are; beyond that, only one is.
            Debug.Log("score smallest than limit 0");
            GenerateAllPlaceble();
            return;
        }
        if (score.GetComponent<Score>().GetScore() <= Constants.limits[1])
        {
            Debug.Log("score smallest than limit 1");
            GenerateNotAllPlaceble(2);
            return;
        }

        Debug.Log("score smallest than limit 2");
        GenerateNotAllPlaceble(1);
        #endregion
    }

    /// <summary>
    /// Rebuilds freeSlots, then gives three pieces fixed rotations and colours chosen by tutorial
    /// version and step index. In versions other than 0, every step except 1 generates nothing. It
    /// expects at least three pieces.
    /// </summary>
    void GenerateTutorialPieces()
    {
        freeSlots.Clear();
        foreach (GameObject item in _hexagons)
        {
            freeSlots.AddRange(item.GetComponent<Hexagon>().GetPlaceblesOrientations());
        }

        if (GameSettings.tutorialVersion == 0)
        {
            if (Tutorialhandler.instance.GetTypeIndex() == 4)
            {
                _pieces[0].GetComponent<Piece>().rotationIndex = 2;
                _pieces[0].GetComponent<Piece>().indexSpriteColor = 1;

                _pieces[0].GetComponent<Piece>().GeneratePiece(positionPiecesOUT[0]);

                _pieces[1].GetComponent<Piece>().rotationIndex = 2;
                _pieces[1].GetComponent<Piece>().indexSpriteColor = 1;
                _pieces[1].GetComponent<Piece>().GeneratePiece(positionPiecesOUT[1]);

                _pieces[2].GetComponent<Piece>().rotationIndex = 2;
                _pieces[2].GetComponent<Piece>().indexSpriteColor = 1;
                _pieces[2].GetComponent<Piece>().GeneratePiece(positionPiecesOUT[2]);
            }
            else
            {
                _pieces[0].GetComponent<Piece>().rotationIndex = 1;
                _pieces[0].GetComponent<Piece>().indexSpriteColor = 0;
                _pieces[0].GetComponent<Piece>().GeneratePiece(positionPiecesOUT[0]);

                _pieces[1].GetComponent<Piece>().rotationIndex = 1;
                _pieces[1].GetComponent<Piece>().indexSpriteColor = 1;
                _pieces[1].GetComponent<Piece>().GeneratePiece(positionPiecesOUT[1]);

                _pieces[2].GetComponent<Piece>().rotationIndex = 1;
                _pieces[2].GetComponent<Piece>().indexSpriteColor = 2;
                _pieces[2].GetComponent<Piece>().GeneratePiece(positionPiecesOUT[2]);
            }
        }
        else
        {
            if (Tutorialhandler.instance.GetTypeIndex() == 1)
            {
                _pieces[0].GetComponent<Piece>().rotationIndex = 2;
                _pieces[0].GetComponent<Piece>().indexSpriteColor = 1;

                _pieces[0].GetComponent<Piece>().GeneratePiece(positionPiecesOUT[0]);

                _pieces[1].GetComponent<Piece>().rotationIndex = 2;
                _pieces[1].GetComponent<Piece>().indexSpriteColor = 1;
                _pieces[1].GetComponent<Piece>().GeneratePiece(positionPiecesOUT[1]);

                _pieces[2].GetComponent<Piece>().rotationIndex = 2;
                _pieces[2].GetComponent<Piece>().indexSpriteColor = 1;
                _pieces[2].GetComponent<Piece>().GeneratePiece(positionPiecesOUT[2]);
            }
        }
    }

    /// <summary>
    /// Each piece gets an orientation drawn without replacement from the free-slot multiset, so
    /// each piece takes a separate entry. For example, freeSlots {0, 3, 3, 5} can yield 3, 3, 5,
    /// because Remove drops only one occurrence. If all pieces were off, they are switched on
    /// first.
    /// </summary>
    void GenerateAllPlaceble()
    {
        bool activeAllPieces = areAllPiecesOff();
        if (activeAllPieces)
        {
            Debug.Log("all pieces ar off...active all peaces before generete them");
        }
        else
        {
            Debug.Log("not all pieces ar off...generete them");

        }
        freeSlots.Clear();
        foreach (GameObject item in _hexagons)
        {
            freeSlots.AddRange(item.GetComponent<Hexagon>().GetPlaceblesOrientations());
        }
        List<int> freeSlotsTemporalUnrepeated = new List<int>(this.freeSlots);

        for (int i = 0; i < _pieces.Count; i++)
        {
            if (activeAllPieces)
            {
                _pieces[i].GetComponent<Piece>().isOn = true;
            }

            // Integer Random.Range excludes its maximum, so any index of the pool can be picked.
            // The pool must hold at least one entry per piece; with an empty pool the index is 0
            // and reading it throws.
            int found = freeSlotsTemporalUnrepeated[UnityEngine.Random.Range(0, freeSlotsTemporalUnrepeated.Count)];
            freeSlotsTemporalUnrepeated.Remove(found);

            _pieces[i].GetComponent<Piece>().rotationIndex = found;
            // Colour index from 0 to numbersColor - 1.
            _pieces[i].GetComponent<Piece>().indexSpriteColor = UnityEngine.Random.Range(0, numbersColor);
            _pieces[i].GetComponent<Piece>().GeneratePiece(positionPiecesOUT[i]);

        }
    }

    /// <summary>
    /// Deals a harder hand. With 2, one randomly chosen piece gets any orientation from 0 to 5 and
    /// the others come from the free pool. Otherwise only that random piece comes from the pool and
    /// the others are arbitrary. Pieces are handled in index order, so the pool shrinks as earlier
    /// pieces draw.
    /// </summary>
    void GenerateNotAllPlaceble(int placeblesElements)
    {
        bool activeAllPieces = areAllPiecesOff();
        if (activeAllPieces)
        {
            Debug.Log("all pieces ar off...active all peaces before generete them");
        }
        else
        {
            Debug.Log("not all pieces ar off...generete them");

        }
        freeSlots.Clear();
        foreach (GameObject item in _hexagons)
        {
            freeSlots.AddRange(item.GetComponent<Hexagon>().GetPlaceblesOrientations());
        }
        List<int> freeSlotsTemporalUnrepeated = new List<int>(this.freeSlots);

        if (placeblesElements == 2)
        {
            int rndIndex = UnityEngine.Random.Range(0, 3);
            for (int i = 0; i < _pieces.Count; i++)
            {
                if (activeAllPieces)
                {
                    _pieces[i].GetComponent<Piece>().isOn = true;
                }

                int found;
                if (i == rndIndex)
                {
                    // The arbitrary orientation is also removed from the pool if present, so later
                    // pieces cannot reuse that slot. For example, rolling 4 with the pool {1, 4}
                    // leaves {1}.
                    found = UnityEngine.Random.Range(0, 6);
                    freeSlotsTemporalUnrepeated.Remove(found);
                }
                else
                {
                    found = freeSlotsTemporalUnrepeated[UnityEngine.Random.Range(0, freeSlotsTemporalUnrepeated.Count)];
                    freeSlotsTemporalUnrepeated.Remove(found);
                }

                _pieces[i].GetComponent<Piece>().rotationIndex = found;
                _pieces[i].GetComponent<Piece>().indexSpriteColor = UnityEngine.Random.Range(0, numbersColor);
                _pieces[i].GetComponent<Piece>().GeneratePiece(positionPiecesOUT[i]);
            }
        }
        else
        {
            int rndIndex = UnityEngine.Random.Range(0, 3);
            for (int i = 0; i < _pieces.Count; i++)
            {
                if (activeAllPieces)
                {
                    _pieces[i].GetComponent<Piece>().isOn = true;
                }

                int found;
                if (i != rndIndex)
                {
                    found = UnityEngine.Random.Range(0, 6);
                    freeSlotsTemporalUnrepeated.Remove(found);
                }
                else
                {
                    found = freeSlotsTemporalUnrepeated[UnityEngine.Random.Range(0, freeSlotsTemporalUnrepeated.Count)];
                    freeSlotsTemporalUnrepeated.Remove(found);
                }

                _pieces[i].GetComponent<Piece>().rotationIndex = found;
                _pieces[i].GetComponent<Piece>().indexSpriteColor = UnityEngine.Random.Range(0, numbersColor);
                _pieces[i].GetComponent<Piece>().GeneratePiece(positionPiecesOUT[i]);
            }
        }
    }

    public void DeativeAllThreePieces()
    {
        for (int i = 0; i < _pieces.Count; i++)
        {
            _pieces[i].GetComponent<Piece>().DeactivePiece(positionPiecesOUT[i]);
        }
    }

    /// <summary>
    /// Also returns true for an empty hand.
    /// </summary>
    public bool areAllPiecesOff()
    {
        for (int i = 0; i < _pieces.Count; i++)
        {
            if (_pieces[i].GetComponent<Piece>().isOn)
            {
                return false;
            }
        }
        return true;
    }

    void SetUsedSecondChance()
    {
        // Saved to prefs immediately, unlike most round state, which waits for Save.
        usedSecondChance = true;
        PlayerPrefsX.SetBool("usedSc" + Constants.mode, true);
    }

    /// <summary>
    /// An empty hand is not game over. Otherwise the game is over only when no switched-on piece
    /// fits any hexagon.
    /// </summary>
    public bool isToGameOver()
    {
        if (areAllPiecesOff())
        {
            return false;
        }
        foreach (GameObject p in _pieces)
        {
            if (p.GetComponent<Piece>().isOn)
            {
                foreach (GameObject h in _hexagons)
                {
                    if ((h.GetComponent<Hexagon>().CanRecivePiece(p)))
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// At 7 the multiplier stays; below that it rises by one.
    /// </summary>
    private void AddMultiply()
    {
        if (this.multiply == 7)
        {
            return;
        }
        this.multiply = this.multiply + 1;
    }

    /// <summary>
    /// Decides what a stuck board leads to. While the tunich is active and
    /// GameSettings.finishWithTunich is off, the round goes on with shaking pieces and the hand
    /// shown. Otherwise the second-chance dialog appears only if that chance is unused and a
    /// rewarded video is loaded; every other case shows the no-moves dialog.
    /// </summary>
    void TryGameOver()
    {

        if (!GameSettings.finishWithTunich && tunich.GetComponent<Tunich>().isActive())
        {
            MadeShakePieceIfSomethingNotPlaceble();
            tunich.GetComponent<Tunich>().ActiveHand(true);
        }
        else
        {

            if (usedSecondChance)
            {
                AllDialogs.instance.SendMessage("ShowNoMoves");
            }
            else
            {
                if (AdsManager.Instance.IsRewardedVideoLoaded())
                {
                    AllDialogs.instance.SendMessage("ShowSecondChance");
                }
                else
                {
                    AllDialogs.instance.SendMessage("ShowNoMoves");
                }
            }
        }
    }


    /// <summary>
    /// Ends the round. It marks the round finished and stores lastScore before the analytics calls
    /// that use it, and adds one to the played-games counter. It then clears the duration and ad
    /// flag so the next round starts from zero. The rating prompt shows when the score reaches
    /// Constants.pointsToRate or AdsManager.TestMopub is set, and the end-of-game ad follows 0.5 s
    /// later.
    /// </summary>
    void GameOver()
    {
        GameObject.Find("CanvasFixed").GetComponent<StatsHandler>().SendMessage("UpdateStats");
        isFinshed = true;
        lastScore = score.GetComponent<Score>().GetScore();

        int bestScoreEasy = SecurePlayerPrefs.GetInt("_bs0", "901074!bestScore0");
        int bestScoreHard = SecurePlayerPrefs.GetInt("_bs2", "901074!bestScore2");
        int playedGames = PlayerPrefs.GetInt("pldGames", 0);
        playedGames = playedGames + 1;
        PlayerPrefs.SetInt("pldGames", playedGames);
        OBMENO_Analytics.Instance.Mixpanel_BestScore(bestScoreEasy, bestScoreHard);
        OBMENO_Analytics.Instance.Mixapanel_GamePlayed(lastScore, durationGame, playedGames, Constants.mode, watchedAD);


        // Reset only after the analytics call above has reported both values.
        durationGame = 0;
        watchedAD = false;
        OBMENO_Analytics.Instance.PlayedGames(lastScore, playedGames, false);
        OBMENO_Analytics.Instance.PlayedAGameEvent(lastScore);
        SocialManager.Instance.SendMessage("RecordAScore", lastScore);
        StopShakePieces();

        GameObject.Find("Main Camera").SendMessage("ChangeX");
        GameObject.Find("CanvasContainer").SendMessage("ShowGameOver");
        GameObject.Find("EarnedDiamonds").SendMessage("SetText");
        ShowUnlock();

        if (lastScore >= Constants.pointsToRate)
        {
            OBMENORate.instance.ShowRate();
        }
        else if (AdsManager.Instance.TestMopub)
        {
            OBMENORate.instance.ShowRate();
        }

        SoundsManager.Instance.PLAY_sound(SoundsManager.Instance.sfx_bestScore, SoundsManager.Instance.adTunich);
        // Invoke calls ShowInterstitialAtEnd by its name string.
        Invoke("ShowInterstitialAtEnd", 0.5f);
    }

    void ShowInterstitialAtEnd()
    {
        AdsManager.Instance.showRWorInterstitialEndGame((int)Constants.placementIndex.GAME_OVER);
    }
    void ShowInterstitialNewGame()
    {
        AdsManager.Instance.showRWorInterstitialEndGame((int)Constants.placementIndex.NEW_GAME);
    }

    void ShowUnlock()
    {
        DialogsLevel.instance.SendMessage("CheckIfUnlockSomething");
    }

    /// <summary>
    /// Shows gameplay, resets the round and moves the camera. NewGameFromPause skips the camera
    /// move and schedules an ad 0.5 s later instead.
    /// </summary>
    void NewGame()
    {
        GameObject.Find("CanvasContainer").SendMessage("ShowGamePlay");
        ResetGame();
        GameObject.Find("Main Camera").SendMessage("ChangeX");
    }

    void NewGameFromPause()
    {
        GameObject.Find("CanvasContainer").SendMessage("ShowGamePlay");
        ResetGame();
        Invoke("ShowInterstitialNewGame", 0.5f);
    }

    /// <summary>
    /// Skipped in the tutorial. A finished round stores only its flag and a multiplier of 1. A
    /// round still in play also saves score, tunich, counter, colours, second chance and duration.
    /// The board files are written in both cases.
    /// </summary>
    void Save()
    {
        if (SceneManager.GetActiveScene().name == "Tutorial")
        {
            return;
        }

        // Modes 0 and 1 share the stored mode value 0; any other mode stores 2.
        if (Constants.mode == 0 || Constants.mode == 1)
        {
            PlayerPrefs.SetInt("mode", 0);
        }
        else
        {
            PlayerPrefs.SetInt("mode", 2);
        }

        if (isFinshed)
        {
            PlayerPrefsX.SetBool("isFinished" + Constants.mode, true);
            PlayerPrefs.SetInt("OBMENO_mtply" + Constants.mode, 1);
        }
        else
        {
            PlayerPrefs.SetInt("OBMENO_mtply" + Constants.mode, multiply);
            PlayerPrefsX.SetBool("isFinished" + Constants.mode, false);
            score.SendMessage("SaveScore");
            tunich.SendMessage("Save");
            CounterCompletedHexagons.instance.SendMessage("Save");
            PlayerPrefs.SetInt("numColors" + Constants.mode, numbersColor);
            PlayerPrefsX.SetBool("usedSc" + Constants.mode, usedSecondChance);
            PlayerPrefs.SetFloat("durGame" + Constants.mode, durationGame);
        }

        SaveData.Save(dataPathHexagons, SaveData.hexagonContainer, dataPathPieces, SaveData.pieceContainer);
    }

    public void Load()
    {
        SaveData.Load(dataPathHexagons, dataPathPieces);
    }


    void OnApplicationQuit()
    {
        Save();
    }

    /// <summary>
    /// Unity calls this both when the app pauses and when it resumes, and each call saves.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        Save();

    }
}
