/*
 * Keeps hexagon and piece records in two static containers and moves them between JSON files and
 * the scene. Load reads both files with JsonUtility, spawns one hexagon per record through
 * GameController, then one piece per record, raises OnLoaded and empties the containers. Save
 * raises OnBeforeSave, writes each given container to its path and empties the static containers,
 * so they hold data only between a fill and the next load or save.
 */
using UnityEngine;
using System.IO;

public class SaveData
{
	/// <summary>
	/// Load replaces both containers with new objects, so references taken to them earlier stop
	/// seeing new data.
	/// </summary>
	public static HexagonContainer hexagonContainer = new HexagonContainer();
	public static PieceContainer pieceContainer = new PieceContainer();

	public delegate void SerializeAction();
	public static event SerializeAction OnLoaded;
	public static event SerializeAction OnBeforeSave;

	public static void Load(string pathHexagons, string pathPieces) {
		hexagonContainer = LoadHexagons(pathHexagons);
		pieceContainer = LoadPieces(pathPieces);

		foreach(HexagonData hd in hexagonContainer.hexagons)
            GameController.CreateHexagon(hd, GameController.hexagonPath, GameController.SetHexPosFirstLunch(hd.name), Quaternion.identity);

		foreach(PieceData pd in pieceContainer.pieces)
            GameController.CreatePiece(pd, GameController.piecePath, Vector3.zero, Quaternion.identity);

		// Handlers run while the containers still hold the loaded records; the clears below leave
		// them empty afterwards.
		OnLoaded();

		ClearHexagonList();
		ClearPieceList();
	}

	public static void Save(string pathHexagon, HexagonContainer hexagons, string pathPiece, PieceContainer pieces) {
		// Raised before serializing, so handlers can still change what gets written.
		OnBeforeSave();

		SaveHexagons(pathHexagon, hexagons);
		SavePieces(pathPiece, pieces);

		ClearHexagonList();
		ClearPieceList();
	}

    #region Hexagons Save/Load

    public static void AddHexagonData(HexagonData data) {
		hexagonContainer.hexagons.Add(data);
	}

	public static void ClearHexagonList() {
		hexagonContainer.hexagons.Clear();
	}

    static HexagonContainer LoadHexagons(string path)
    {
        string data = File.ReadAllText(path);

        return JsonUtility.FromJson<HexagonContainer>(data);
    }

    static void SaveHexagons (string path, HexagonContainer hexagons) {
		string data = JsonUtility.ToJson(hexagons);

		StreamWriter writer = File.CreateText(path);
		writer.Close ();
		File.WriteAllText(path, data);
	}

    #endregion

    #region Pieces Save/Load

    public static void AddPieceData(PieceData data) {
		pieceContainer.pieces.Add(data);
	}

	public static void ClearPieceList() {
		pieceContainer.pieces.Clear();
	}

    static PieceContainer LoadPieces(string path)
    {
        string data = File.ReadAllText(path);

        return JsonUtility.FromJson<PieceContainer>(data);
    }

    static void SavePieces (string path, PieceContainer pieces) {
		string data = JsonUtility.ToJson(pieces);

		StreamWriter writer = File.CreateText(path);
		writer.Close ();
		File.WriteAllText(path, data);
    }

    #endregion
}
