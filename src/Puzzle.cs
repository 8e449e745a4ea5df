/*
 * Stores one puzzle's grid size, piece size, per-piece meshes and a whole-image mesh.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class Puzzle{
	public float PieceWidth;
	public float PieceHeight;
	public List<Mesh> lstMesh = new List<Mesh>();
	public Mesh Full = new Mesh();
	public int Width = 4;
	public int Height = 4;
}
