/*
 * Serializable copies of a piece's saved fields, and a list that holds them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PieceData
{
    public string name;
    public int rotationIndex;
    public int indexSpriteColor;
    public bool isOn;
}

[Serializable]
public class PieceContainer
{
    public List<PieceData> pieces = new List<PieceData>();
}
