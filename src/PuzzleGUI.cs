/*
 * Builds jigsaw-style piece meshes for every image in lstImage and keeps them, one layout per grid
 * size, in a single persistent component. Awake keeps the first instance and calls init, which
 * runs makePuzzle for grids of 2x1, 2x2, 3x2 and 3x3 cells. makePuzzle draws random tab directions
 * from createPieceCor and scales the knob outline vertCircle into four rotated copies in
 * lstVertCircle. For each cell it merges eight half-edge meshes from the getVertice* methods into
 * one mesh centred on the origin. Each half-edge method lays out an outline and passes it to
 * GetMoreVertices, which leaves the triangle indices in the shared field tempTriangles for that
 * method to read straight away.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class PuzzleGUI : MonoBehaviour {
		/// <summary>
		/// Set by the first Awake to run; any later copy sees it non-null and destroys itself.
		/// </summary>
		public static PuzzleGUI instance;
		public GameObject QuestionGO;
		[HideInInspector]
		public List<Puzzle[]> lstPuzzle = new List<Puzzle[]> ();
		public List<Texture2D> lstImage;
		public Texture2D piece, gBlack;
		public GameObject gPiece;
		/// <summary>
		/// Written by GetMoreVertices and read by the getVertice* method that called it, right
		/// after the call; it holds only the most recent call's indices.
		/// </summary>
		private int[] tempTriangles;
		/// <summary>
		/// A 47-point knob outline in unit space. Its base lies on x = 0, running from y = 0.06 to
		/// y = 0.94, and its tip (0.98, 0.5) sits at index 23, the middle. The half-edge methods
		/// split it there: indices 0 to 23 form one half and 23 to 46 the other.
		/// </summary>
		private Vector3[] vertCircle = new Vector3[] {
					new Vector3 (0.00f, 0.06f, 0f),
					new Vector3 (0.04f, 0.13f, 0f),
					new Vector3 (0.08f, 0.16f, 0f),
					new Vector3 (0.12f, 0.18f, 0f),
					new Vector3 (0.16f, 0.19f, 0f),
					new Vector3 (0.24f, 0.19f, 0f),
					new Vector3 (0.28f, 0.18f, 0f),
					new Vector3 (0.32f, 0.16f, 0f),
					new Vector3 (0.36f, 0.13f, 0f),
					new Vector3 (0.40f, 0.09f, 0f),
					new Vector3 (0.44f, 0.06f, 0f),
					new Vector3 (0.48f, 0.03f, 0f),
					new Vector3 (0.52f, 0.01f, 0f),
					new Vector3 (0.56f, 0.00f, 0f),
					new Vector3 (0.68f, 0.00f, 0f),
					new Vector3 (0.72f, 0.01f, 0f),
					new Vector3 (0.76f, 0.03f, 0f),
					new Vector3 (0.80f, 0.06f, 0f),
					new Vector3 (0.84f, 0.09f, 0f),
					new Vector3 (0.88f, 0.13f, 0f),
					new Vector3 (0.92f, 0.20f, 0f),
					new Vector3 (0.96f, 0.28f, 0f),
					new Vector3 (0.98f, 0.40f, 0f),
					new Vector3 (0.98f, 0.50f, 0f),
					new Vector3 (0.98f, 0.60f, 0f),
					new Vector3 (0.96f, 0.72f, 0f),
					new Vector3 (0.92f, 0.80f, 0f),
					new Vector3 (0.88f, 0.87f, 0f),
					new Vector3 (0.84f, 0.91f, 0f),
					new Vector3 (0.80f, 0.94f, 0f),
					new Vector3 (0.76f, 0.97f, 0f),
					new Vector3 (0.72f, 0.99f, 0f),
					new Vector3 (0.68f, 1.00f, 0f),
					new Vector3 (0.56f, 1.00f, 0f),
					new Vector3 (0.52f, 0.99f, 0f),
					new Vector3 (0.48f, 0.97f, 0f),
					new Vector3 (0.44f, 0.94f, 0f),
					new Vector3 (0.40f, 0.91f, 0f),
					new Vector3 (0.36f, 0.87f, 0f),
					new Vector3 (0.32f, 0.84f, 0f),
					new Vector3 (0.28f, 0.82f, 0f),
					new Vector3 (0.24f, 0.81f, 0f),
					new Vector3 (0.16f, 0.81f, 0f),
					new Vector3 (0.12f, 0.82f, 0f),
					new Vector3 (0.08f, 0.84f, 0f),
					new Vector3 (0.04f, 0.87f, 0f),
					new Vector3 (0.00f, 0.94f, 0f),
			};
		/// <summary>
		/// Four copies of vertCircle rotated about z by 90, 0, 270 and 180 degrees, so index 0
		/// bulges toward +y, 1 toward +x, 2 toward -y and 3 toward -x. Each copy is scaled by the
		/// current puzzle's boundSize.
		/// </summary>
		private List<Vector3[]> lstVertCircle = new List<Vector3[]> ();
		/// <summary>
		/// The first instance persists across scene loads; any later copy is destroyed and builds
		/// no puzzles.
		/// </summary>
		private void Awake(){
				if (instance) {
						DestroyImmediate (gameObject);
						return;
				} else {
						DontDestroyOnLoad (gameObject);
						instance = this;
				}
				// Runs from Awake, so lstPuzzle is already filled before any Start is called.
				init ();
		}
		// Use this for initialization
		void Start () {
						
		}
		
		/// <summary>
		/// Each layout comes from a separate makePuzzle call, so the four grids of one image get
		/// independent random tab directions.
		/// </summary>
		private void init(){
				for (int i = 0; i < lstImage.Count; i++) {
						Puzzle[] puzzles = new Puzzle[4];
						puzzles [0] = makePuzzle (lstImage [i], 2, 1);
						puzzles [1] = makePuzzle (lstImage [i], 2, 2);
						puzzles [2] = makePuzzle (lstImage [i], 3, 2);
						puzzles [3] = makePuzzle (lstImage [i], 3, 3);
						lstPuzzle.Add (puzzles);
				}
				
		}
		/// <summary>
		/// Returns one int[4] per cell in row-major order (index = row * width + column), each
		/// entry +1 or -1. The half-edge methods read index 0 on the top edge, 1 on the right, 2 on
		/// the bottom and 3 on the left. +1 draws a knob out of the cell and -1 a notch into it.
		/// Edges shared by two cells are given opposite signs, so a knob always meets a notch.
		/// </summary>
		private List<int[]> createPieceCor(int width,int height){
						List<int[]> pieceCors = new List<int[]> ();
						pieceCors = new List<int[]>();
						for (int y = 0; y< height; y++) {
								for (int xx = 0; xx<width; xx++) {
										int left;
										if (xx == 0) {
												// Random.Range with int bounds excludes 1000, so the
												// parity acts as a coin flip between -1 and +1.
												left = UnityEngine.Random.Range (0, 1000) % 2 == 0 ? -1 : 1;
										} else {
												// A cell's left edge (index 3) is the negated right
												// edge (index 1) of the cell before it in the same
												// row.
												left = -pieceCors [y * width + xx - 1][1]; 
										}
										// Right and index 2 are always random, so cells in the
										// last column and last row also get knobs or notches on
										// their outer edges.
										int right = UnityEngine.Random.Range (0, 1000) % 2 == 0 ? -1 : 1;
										int down;
										int up = UnityEngine.Random.Range (0, 1000) % 2 == 0 ? -1 : 1;
										if (y == 0) { 
												down = (UnityEngine.Random.Range (0, 1000)) % 2 == 0 ? -1 : 1;
										} else {
												// Index 0 of a cell in row y is the negated index 2
												// of the cell directly before it in row y-1.
												down = -pieceCors [(y -1) * width + xx][2];
										}
										int[] cor = new int[]{ down, right, up, left };
										pieceCors.Add (cor);
								}
						}

						return pieceCors;
				}
		/// <summary>
		/// Builds one layout. boundSize is a margin around the inner rectangle of each cell, wide
		/// enough to hold a knob. For each cell, eight half-edge meshes are merged into one mesh
		/// that is added to puzzle.lstMesh in row-major order.
		/// </summary>
		private Puzzle makePuzzle (Texture2D sourceTex, int width = 2, int height = 2)
		{
				Puzzle puzzle = new Puzzle ();

				puzzle.Width = width;
				puzzle.Height = height;
				int i = 0;
				int ii = 0;
				float boundSize = 0f;

				int need = width>height ? width :height;
				
				// Sized from the larger grid side, so knobs shrink as grids grow. For 3x3, need =
				// 3 and boundSize = 0.8 / 11 ≈ 0.0727; for 2x1, need = 2 and boundSize = 0.8 / 8 =
				// 0.1.
				boundSize = 1.0f / (need*3+2) * 0.8f;
				float bound = boundSize;

				Vector3[] v1 = new Vector3[vertCircle.Length];
				Vector3[] v2 = new Vector3[vertCircle.Length];
				Vector3[] v3 = new Vector3[vertCircle.Length];
				Vector3[] v4 = new Vector3[vertCircle.Length];
				i = 0;
				// Builds the four rotated copies and scales them by bound. A knob then spans
				// boundSize along its edge and bulges 0.98 * boundSize deep, just inside the
				// margin.
				for (; i < vertCircle.Length; i++) {
						v1[i] = Quaternion.Euler (0, 0, 90) * vertCircle [i];
						v1 [i] = new Vector3 (v1 [i].x * bound, v1 [i].y * bound);
						v2[i] = Quaternion.Euler (0, 0, 0) * vertCircle [i];
						v2 [i] = new Vector3 (v2 [i].x * bound, v2 [i].y * bound);
						v3[i] = Quaternion.Euler (0, 0, 270) * vertCircle [i];
						v3 [i] = new Vector3 (v3 [i].x * bound, v3 [i].y * bound);
						v4[i] = Quaternion.Euler (0, 0, 180) * vertCircle [i];
						v4 [i] = new Vector3 (v4 [i].x * bound, v4 [i].y * bound);
				}
				// lstVertCircle is cleared on every call, so each puzzle's tabs are sized by its own
				// margin.
				lstVertCircle.Clear();
				lstVertCircle.Add(v1);
				lstVertCircle.Add (v2);
				lstVertCircle.Add (v3);
				lstVertCircle.Add (v4);
		
				float pieceWidth;
				// The inner area, from boundSize to 1 - boundSize, is split evenly. For 2x1 with
				// boundSize 0.1, PieceWidth is 0.8 / 2 = 0.4 and PieceHeight is 0.8.
				puzzle.PieceWidth = pieceWidth = (1.0f - boundSize * 2) / width;
				float pieceHeight;
				puzzle.PieceHeight = (pieceHeight = (1.0f - boundSize * 2) / height);
				
				List<int[]> arrCor = createPieceCor(width,height);
				for (i=0; i<height; i++) {
						for (ii=0; ii<width; ii++) {
								Mesh cellMesh = new Mesh ();
								cellMesh.hideFlags = HideFlags.DontSave;

								// These give the cell's outer corner. The half-edge methods are
								// passed the cell size plus 2 * boundSize, so the cell's inner
								// rectangle starts boundSize in from top and left.
								float top = i * pieceHeight;
								float left = ii * pieceWidth;

								CombineInstance[] combine = new CombineInstance[8];
								// Two half-meshes per edge, split at the knob tip. Top1 and Top2
								// together fill the region between the cell centre and the top
								// edge, and likewise for the other three edges.
								combine [0].mesh = getVerticeTop1(top, left, pieceWidth + boundSize * 2, pieceHeight + boundSize * 2, arrCor [i * width + ii],boundSize);
								combine [1].mesh = getVerticeTop2(top, left, pieceWidth + boundSize * 2, pieceHeight + boundSize * 2, arrCor [i * width + ii],boundSize);
								combine [2].mesh = getVerticeBottom1(top, left, pieceWidth + boundSize * 2, pieceHeight + boundSize * 2, arrCor [i * width + ii],boundSize);
								combine [3].mesh = getVerticeBottom2(top, left, pieceWidth + boundSize * 2, pieceHeight + boundSize * 2, arrCor [i * width + ii],boundSize);
								combine [4].mesh = getVerticeRight1(top, left, pieceWidth + boundSize * 2, pieceHeight + boundSize * 2, arrCor [i * width + ii],boundSize);
								combine [5].mesh = getVerticeRight2(top, left, pieceWidth + boundSize * 2, pieceHeight + boundSize * 2, arrCor [i * width + ii],boundSize);
								combine [6].mesh = getVerticeLeft1(top, left, pieceWidth + boundSize * 2, pieceHeight + boundSize * 2, arrCor [i * width + ii],boundSize);
								combine [7].mesh = getVerticeLeft2(top, left, pieceWidth + boundSize * 2, pieceHeight + boundSize * 2, arrCor [i * width + ii],boundSize);

								Matrix4x4 matrix = Matrix4x4.identity;
								// Moves the centre of the inner rectangle to the origin. For 3x3
								// (boundSize ≈ 0.0727, pieceWidth ≈ 0.2848), the middle column
								// gets m03 = -(0.0727 + 1.5 * 0.2848) ≈ -0.5.
								matrix.m03 = -(boundSize + (ii + 0.5f) * pieceWidth);
								matrix.m13 = -(boundSize + (i+0.5f) * pieceHeight);
								for (int k = 0; k < combine.Length; k++) {
										combine [k].transform = matrix;
								}
								// The merge applies the matrices to the vertex positions only, so
								// the UVs keep their unit-square positions and each piece still
								// samples its own part of the image.
								cellMesh.CombineMeshes (combine);
								for (int k = 0; k < combine.Length; k++) {
										// The eight temporary half-meshes have been merged and are
										// no longer needed.
										Destroy (combine [k].mesh);
								}
								puzzle.lstMesh.Add(cellMesh);

								// The full-picture quad is rebuilt for every piece; only the last
								// one is kept in puzzle.Full and the one before is destroyed.
								Mesh fullMesh = new Mesh ();
								fullMesh.hideFlags = HideFlags.DontSave; 
								fullMesh.vertices = QuadVertices(new Rect(0,0,1,1));
								fullMesh.uv = MeshUtils.QuadUV(new Rect(0, 0, 1, 1), null);
								fullMesh.triangles = new int[] { 0, 2, 1, 3, 2, 0 };
								fullMesh.RecalculateBounds();
								Destroy(puzzle.Full);
								puzzle.Full = fullMesh;
						}
				}
				return puzzle;
		}
		
		/// <summary>
		/// Top edge, first half. For a knob (+1), the fan runs centre → inner top-left corner →
		/// knob points 0 to 23 of the -y copy. For a notch (-1), it runs corner → the +y copy,
		/// reversed, points 0 to 23 → centre. The shift left + (width + boundSize)/2 - boundSize
		/// works out to the edge midpoint minus boundSize / 2, so the knob is centred on the edge.
		/// </summary>
		private Mesh getVerticeTop1(float top,float left,float width,float height,int[] cor,float boundSize){

				List<Vector3> tierVert = new List<Vector3> ();

				if (cor [0] > 0) {
						tierVert.Add(new Vector3(left +width/2f,top +height/2f));
						tierVert.Add(new Vector3(left + boundSize,top + boundSize));
						// Clone gives a private copy, so the shared outline in lstVertCircle is
						// never changed.
						Vector3[] v1 =  (lstVertCircle[2].Clone() as Vector3[]);
						for (int i = 0; i<= v1.Length/2; i++) {
								Vector3 v2 = v1[i];
								Vector3 v = v2 +  new Vector3(left + (width+boundSize)/2 -boundSize, top +boundSize);
								tierVert.Add(new Vector3 (v.x, v.y, v.z));
						}
						// GetMoreVertices must run before tM.triangles is assigned, because that
						// assignment reads the indices it leaves in tempTriangles.
						tierVert = GetMoreVertices(tierVert,true);
				}else if (cor [0] < 0) {
						tierVert.Add(new Vector3(left + boundSize,top + boundSize));

						Vector3[] v1 = (lstVertCircle [0].Clone() as Vector3[]);
						// Reversing a 47-point array leaves index 23 in place, so the tip is still
						// where the two halves meet.
						v1 = v1.Reverse ().ToArray ();
						for (int i = 0; i <= v1.Length/2; i++) {
								
								Vector3 v2 = v1[i];
								Vector3 v = v2 +  new Vector3(left + width/2 +boundSize/2, top +boundSize);

								tierVert.Add(new Vector3 (v.x, v.y, v.z));
						}
						tierVert.Add(new Vector3(left +width/2,top +height/2));

						tierVert = GetMoreVertices(tierVert,true);
				}
				Mesh tM = new Mesh ();
				tM.hideFlags = HideFlags.DontSave;
				tM.vertices = tierVert.ToArray();
				// UVs are taken from the untransformed x and y, so they map into the 0 to 1 image
				// square.
				tM.uv = (from v in tierVert select new Vector2 (v.x, v.y)).ToArray();
				// createPieceCor only produces +1 or -1, so one branch always runs and
				// tempTriangles is always refreshed before this line.
				tM.triangles = tempTriangles;
				tM.RecalculateBounds ();
				
				return tM;
		}
		/// <summary>
		/// Top edge, second half: knob points 23 to 46 → inner top-right corner → centre, with the
		/// same offsets as Top1 so both halves meet at the tip.
		/// </summary>
		private Mesh getVerticeTop2(float top,float left,float width,float height,int[] cor,float boundSize){

				List<Vector3> tierVert = new List<Vector3> ();
				if (cor [0] > 0) {
						
						Vector3[] v1 =  (lstVertCircle[2].Clone() as Vector3[]);
						for (int i = v1.Length/2; i < v1.Length; i++) {
								
								Vector3 v2 = v1[i];
								Vector3 v = v2 +  new Vector3(left + (width+boundSize)/2 -boundSize, top +boundSize);
								tierVert.Add(new Vector3 (v.x, v.y, v.z));
						}

						tierVert.Add(new Vector3 (left + width - boundSize, top+ boundSize));
						tierVert.Add(new Vector3(left +width/2,top +height/2));
					tierVert = GetMoreVertices(tierVert,true);
				}else if (cor [0] < 0) {

						tierVert.Add(new Vector3(left +width/2,top +height/2));
						Vector3[] v1 = (lstVertCircle [0].Clone() as Vector3[]);
						v1 = v1.Reverse ().ToArray ();
						int n= v1.Length/2;
						for (int i = n; i < v1.Length; i++) {
								
								Vector3 v2 = v1[i];
								Vector3 v = v2 +  new Vector3(left + width/2 + boundSize/2, top +boundSize);
								tierVert.Add(new Vector3 (v.x, v.y, v.z));						
						}
						tierVert.Add (new Vector3 (left + width - boundSize, top+ boundSize));
						tierVert = GetMoreVertices(tierVert,true);

				}
				Mesh tM = new Mesh ();
				tM.hideFlags = HideFlags.DontSave;
				tM.vertices = tierVert.ToArray();
				tM.uv = (from v in tierVert select new Vector2 (v.x, v.y)).ToArray();
				tM.triangles = tempTriangles;
				tM.RecalculateBounds ();
				
				return tM;
		}
		/// <summary>
		/// Right edge, first half, read from cor[1]. A knob uses the +x copy and a notch the
		/// reversed -x copy, both anchored on the line x = left + width - boundSize.
		/// </summary>
		private Mesh getVerticeRight1(float top,float left,float width,float height,int[] cor,float boundSize){
				List<Vector3> tierVert = new List<Vector3> ();
				if (cor [1] > 0) {
						tierVert.Add(new Vector3(left +width/2,top +height/2));
						tierVert.Add(new Vector3(left + width - boundSize,top + boundSize));
						Vector3[] v1 =   (lstVertCircle[1].Clone() as Vector3[]);
						for (int i =0; i <= v1.Length/2; i++) {
								Vector3 v2 = v1[i];
								Vector3 v = v2 +  new Vector3(left + width - boundSize, top +(height - boundSize)/2);
								tierVert.Add(new Vector3 (v.x, v.y, v.z));
						}
						tierVert = GetMoreVertices(tierVert,true);
				}else if (cor [1] < 0) {
						tierVert.Add(new Vector3(left + width - boundSize,top + boundSize));

						Vector3[] v1 = (lstVertCircle [3].Clone() as Vector3[]);
						v1 = v1.Reverse ().ToArray ();
						for (int i = 0; i <= v1.Length/2; i++) {
								
								Vector3 v2 = v1[i];
								// The extra + boundSize makes up for the -x copy spanning 0 to
								// -boundSize in y, so the notch lines up with the knob position
								// used in the other branch.
								Vector3 v = v2 +  new Vector3(left + width - boundSize, top + (height - boundSize)/2 +boundSize);
								tierVert.Add(new Vector3 (v.x, v.y, v.z));						
						}
						tierVert.Add(new Vector3(left +width/2,top +height/2));

						tierVert = GetMoreVertices(tierVert,true);
				}
				Mesh tM = new Mesh ();
				tM.hideFlags = HideFlags.DontSave;
				tM.vertices = tierVert.ToArray();
				tM.uv = (from v in tierVert select new Vector2 (v.x, v.y)).ToArray();
				tM.triangles = tempTriangles;
				tM.RecalculateBounds ();
				
				return tM;
		}
		/// <summary>
		/// Right edge, second half: points 23 to 46 → inner bottom-right corner → centre.
		/// </summary>
		private Mesh getVerticeRight2(float top,float left,float width,float height,int[] cor,float boundSize){
				List<Vector3> tierVert = new List<Vector3> ();
				if (cor [1] > 0) {
						Vector3[] v1 =   (lstVertCircle[1].Clone() as Vector3[]);
						for (int i = v1.Length/2; i < v1.Length; i++) {
								
								Vector3 v2 = v1[i];
								Vector3 v = v2 +  new Vector3(left + width - boundSize, top +(height - boundSize)/2);
								tierVert.Add(new Vector3 (v.x, v.y, v.z));
						}
						tierVert.Add(new Vector3 (left + width - boundSize, top + height - boundSize));
						tierVert.Add(new Vector3(left +width/2,top +height/2));
						tierVert = GetMoreVertices(tierVert,true);
				}else if (cor [1] < 0) {
						tierVert.Add(new Vector3(left +width/2,top +height/2));

						Vector3[] v1 = (lstVertCircle [3].Clone() as Vector3[]);
						v1 = v1.Reverse ().ToArray ();
						for (int i = v1.Length/2; i < v1.Length; i++) {
								
								Vector3 v2 = v1[i];
								Vector3 v = v2 +  new Vector3(left + width - boundSize, top +(height - boundSize)/2 +boundSize);
								tierVert.Add(new Vector3 (v.x, v.y, v.z));						
						}
						tierVert.Add(new Vector3 (left + width - boundSize, top + height - boundSize));
						tierVert = GetMoreVertices(tierVert,true);
				}
				Mesh tM = new Mesh ();
				tM.hideFlags = HideFlags.DontSave;
				tM.vertices = tierVert.ToArray();
				tM.uv = (from v in tierVert select new Vector2 (v.x, v.y)).ToArray();
				tM.triangles = tempTriangles;
				tM.RecalculateBounds ();
				
				return tM;
		}
		/// <summary>
		/// Bottom edge, first half, read from cor[2], on the line y = top + height - boundSize. A
		/// knob uses the +y copy; a notch uses the reversed -y copy.
		/// </summary>
		private Mesh getVerticeBottom1(float top,float left,float width,float height,int[] cor,float boundSize){
				List<Vector3> tierVert = new List<Vector3> ();
				if (cor [2] > 0) {
						tierVert.Add(new Vector3(left +width/2,top +height/2));
						tierVert.Add (new Vector3 (left + width - boundSize, top+ height - boundSize));
						Vector3[] v1 =    (lstVertCircle[0].Clone() as Vector3[]);
						for (int i = 0; i <= v1.Length/2; i++) {

																
								Vector3 v2 = v1[i];
								Vector3 v = v2 +  new Vector3(left + (width+boundSize)/2, top +height - boundSize);
								tierVert.Add(new Vector3 (v.x, v.y, v.z));
						}
					tierVert = GetMoreVertices(tierVert,true);

				}else if (cor [2] < 0) {
						tierVert.Add(new Vector3(left +width/2,top +height/2));

						Vector3[] v1 = (lstVertCircle [2].Clone() as Vector3[]);
						v1 = v1.Reverse ().ToArray ();
						// This branch walks the half-outline backwards, from the tip down to index
						// 0, and passes flip = false, which reverses each triangle's index order.
						for (int i = v1.Length/2; i >=0; i--) {
								
								Vector3 v2 = v1[i];
								Vector3 v = v2 +  new Vector3(left + (width-boundSize)/2 , top +height - boundSize);
								tierVert.Add(new Vector3 (v.x, v.y, v.z));
						}
						tierVert.Add (new Vector3 (left + width - boundSize, top+ height - boundSize));
						tierVert = GetMoreVertices(tierVert,false);
				}
				Mesh tM = new Mesh ();
				tM.hideFlags = HideFlags.DontSave;
				tM.vertices = tierVert.ToArray();
				tM.uv = (from v in tierVert select new Vector2 (v.x, v.y)).ToArray();
				tM.triangles = tempTriangles;
				tM.RecalculateBounds ();
				
				return tM;
		}
		/// <summary>
		/// Bottom edge, second half: points 23 to 46 → inner bottom-left corner → centre.
		/// </summary>
		private Mesh getVerticeBottom2(float top,float left,float width,float height,int[] cor,float boundSize){
				List<Vector3> tierVert = new List<Vector3> ();
				if (cor [2] > 0) {
						
						Vector3[] v1 =    (lstVertCircle[0].Clone() as Vector3[]);
						for (int i = v1.Length/2; i < v1.Length; i++) {
								
								Vector3 v2 = v1[i];
								Vector3 v = v2 +  new Vector3(left + width/2 + boundSize/2, top +height - boundSize);
								tierVert.Add(new Vector3 (v.x, v.y, v.z));
						}
						tierVert.Add(new Vector3 (left + boundSize, top+ height - boundSize));
						tierVert.Add(new Vector3(left +width/2,top +height/2));
						tierVert = GetMoreVertices(tierVert,true);
				}else if (cor [2] < 0) {
						tierVert.Add(new Vector3(left +width/2,top +height/2));

						Vector3[] v1 = (lstVertCircle [2].Clone() as Vector3[]);
						v1 = v1.Reverse ().ToArray ();
						for (int i = v1.Length/2; i < v1.Length; i++) {
								
								Vector3 v2 = v1[i];
								Vector3 v = v2 +  new Vector3(left + width/2 - boundSize/2 , top +height - boundSize);
								tierVert.Add(new Vector3 (v.x, v.y, v.z));
						}
						tierVert.Add (new Vector3 (left + boundSize, top+ height - boundSize));
						tierVert = GetMoreVertices(tierVert,true);
				}
				Mesh tM = new Mesh ();
				tM.hideFlags = HideFlags.DontSave;
				tM.vertices = tierVert.ToArray();
				tM.uv = (from v in tierVert select new Vector2 (v.x, v.y)).ToArray();
				tM.triangles = tempTriangles;
				tM.RecalculateBounds ();
				
				return tM;
		}
		/// <summary>
		/// Left edge, first half, read from cor[3], on the line x = left + boundSize. A knob uses
		/// the -x copy and a notch the reversed +x copy.
		/// </summary>
		private Mesh getVerticeLeft1(float top,float left,float width,float height,int[] cor,float boundSize){
	
				List<Vector3> tierVert = new List<Vector3> ();
				if (cor [3] > 0) {
						
						Vector3[] v1 =   (lstVertCircle[3].Clone() as Vector3[]);
						// Walks from the tip back to index 0, then adds the inner bottom-left
						// corner and the centre; flip = false reverses each triangle's index
						// order.
						for (int i = v1.Length/2; i >= 0; i--) {
								
								Vector3 v2 = v1[i];
								Vector3 v = v2 +  new Vector3(left +boundSize , top +(height + boundSize)/2);
								tierVert.Add(new Vector3 (v.x, v.y, v.z));
						}
						tierVert.Add (new Vector3 (left + boundSize, top+ height - boundSize));
						tierVert.Add(new Vector3(left +width/2,top +height/2));
						tierVert = GetMoreVertices(tierVert,false);
				}else if (cor [3] < 0) {
						tierVert.Add(new Vector3(left +width/2,top +height/2));

						Vector3[] v1 = (lstVertCircle [1].Clone() as Vector3[]);
						v1 = v1.Reverse ().ToArray ();
						for (int i =  v1.Length/2; i >=0  ; i--) {
								
								Vector3 v2 = v1[i];
								Vector3 v = v2 +  new Vector3(left + boundSize, top +(height - boundSize)/2);
								tierVert.Add(new Vector3 (v.x, v.y, v.z));
						}
						tierVert.Add (new Vector3 (left + boundSize, top+ height - boundSize));
						tierVert = GetMoreVertices(tierVert,false);
				}
				Mesh tM = new Mesh ();
				tM.hideFlags = HideFlags.DontSave;
				tM.vertices = tierVert.ToArray();
				tM.uv = (from v in tierVert select new Vector2 (v.x, v.y)).ToArray();
				tM.triangles = tempTriangles;
				tM.RecalculateBounds ();
				
				return tM;
		}
		/// <summary>
		/// Left edge, second half: points 23 to 46 → inner top-left corner → centre.
		/// </summary>
		private Mesh getVerticeLeft2(float top,float left,float width,float height,int[] cor,float boundSize){
	
				List<Vector3> tierVert = new List<Vector3> ();
				if (cor [3] > 0) {
						Vector3[] v1 =  (lstVertCircle[3].Clone() as Vector3[]);
						for (int i = v1.Length/2; i < v1.Length; i++) {
								
								Vector3 v2 = v1[i];
								Vector3 v = v2 +  new Vector3(left +boundSize , top +(height + boundSize)/2);
								tierVert.Add(new Vector3 (v.x, v.y, v.z));
						}
						tierVert.Add(new Vector3 (left +  boundSize, top+ boundSize));
						tierVert.Add(new Vector3(left +width/2,top +height/2));

						tierVert = GetMoreVertices(tierVert,true);
				}else if (cor [3] < 0) {
						tierVert.Add(new Vector3(left +width/2,top +height/2));

						Vector3[] v1 = (lstVertCircle [1].Clone() as Vector3[]);
						v1 = v1.Reverse ().ToArray ();
						for (int i = v1.Length/2; i <  v1.Length; i++) {
								
								Vector3 v2 = v1[i];
								Vector3 v = v2 +  new Vector3(left + boundSize, top +(height - boundSize)/2);
								tierVert.Add(new Vector3 (v.x, v.y, v.z));

						}
						tierVert.Add(new Vector3 (left +  boundSize , top + boundSize));
						tierVert = GetMoreVertices(tierVert,true);
				}
				Mesh tM = new Mesh ();
				tM.hideFlags = HideFlags.DontSave;
				tM.vertices = tierVert.ToArray();
				tM.uv = (from v in tierVert select new Vector2 (v.x, v.y)).ToArray();
				tM.triangles = tempTriangles;
				tM.RecalculateBounds ();
				
				return tM;
		}
		private List<Vector3> getVertice(float top,float left,float width,float height,int[] cor,float boundSize){

				List<Vector3> vertices = new List<Vector3> ();
				vertices.Add (new Vector3 (left + boundSize, top + boundSize));
				if (cor [0] > 0) {
						Vector3[] v1 = (lstVertCircle [2].Clone() as Vector3[]);

						foreach (Vector3 v2 in v1) {
								Vector3 v =  v2 +new Vector3(left + (width + boundSize)/2 - boundSize, top + boundSize);
								vertices.Add(new Vector3 (v.x, v.y, v.z));
						}
				}else if(cor [0] < 0){
						Vector3[] v1 = (lstVertCircle [0].Clone() as Vector3[]);
						v1 = v1.Reverse ().ToArray ();

						foreach (Vector3 v2 in v1) {
								Vector3 v =  v2 +new Vector3(left + (width - boundSize)/2 , top + boundSize);
								vertices.Add(new Vector3 (v.x, v.y, v.z));
						}
				}
				vertices.Add (new Vector3 (left + width - boundSize, top + boundSize));

				if (cor [1] > 0) {
						foreach (Vector3 v2 in lstVertCircle[1]) {
								Vector3 v =  v2 + new Vector3(left + width - boundSize, top + (height - boundSize)/2);
								vertices.Add(new Vector3 (v.x, v.y, v.z));
						}
				}else if(cor [1] < 0) {
						Vector3[] v1 = (lstVertCircle [3].Clone() as Vector3[]);
						v1 = v1.Reverse ().ToArray ();
						int ii = 0;
						foreach (Vector3 v2 in v1) {
								if(ii<v1.Length /2 ){
										Vector3 v =  v2 + new Vector3(left + width - boundSize, top + (height - boundSize)/2 +boundSize);
										vertices.Add(new Vector3 (v.x, v.y, v.z));
								}else{	
										break;
								}	
						ii++;
						}
				}
				vertices.Add (new Vector3 (left + width - boundSize, top + height - boundSize));
			
				if (cor [2] > 0) {
						foreach (Vector3 v2 in lstVertCircle[0]) {
							Vector3 v =  v2 +new Vector3(left + boundSize*3, top + height - boundSize);
								vertices.Add(new Vector3 (v.x, v.y, v.z));
						}
				}else if(cor [2] < 0){
						foreach (Vector3 v2 in lstVertCircle[2]) {
								Vector3 v =  v2 +new Vector3(boundSize*2, top + height - boundSize);
								vertices.Add(new Vector3 (left +width  - v.x, v.y, v.z));
						}
				}
				vertices.Add (new Vector3 (left + boundSize , top + height - boundSize));

				if (cor [3] > 0) {
						foreach (Vector3 v2 in lstVertCircle[3]) {
								Vector3 v =  v2 + new Vector3(left + boundSize , top + (height - boundSize)/2 +boundSize);
								vertices.Add(new Vector3 (v.x, v.y, v.z));
						}
				}else if(cor [3] < 0) {
						Vector3[] v1 = (lstVertCircle [1].Clone() as Vector3[]);
						v1 = v1.Reverse ().ToArray ();
						foreach (Vector3 v2 in v1) {
								Vector3 v =  v2 + new Vector3(left + boundSize , top + (height - boundSize)/2);
								vertices.Add(new Vector3 (v.x, v.y, v.z));
						}
				}
				return vertices;
		}
		/// <summary>
		/// Treats the first and last entries as the ends of a straight segment and the entries
		/// between them as an outline. For each interior entry k (1 to count - 2), it makes a point
		/// on the segment: same x on a horizontal segment, same y on a vertical one, otherwise the
		/// point at fraction k / (count - 1) along it. These points are appended in reverse, so the
		/// one for k lands at index countT + 1 - k. The list is changed in place and returned; the
		/// triangles go to tempTriangles.
		/// </summary>
		private List<Vector3> GetMoreVertices (List<Vector3> list, bool flip) {
				int countv = list.Count;
				int lastv = countv - 1;
				// countT = 2 * count - 3, the last index of the grown list. For 26 input points,
				// countT is 49 and the list ends with 50 vertices.
				int countT = (2 * (countv - 2)) + 1;
				Vector3 start = list [0];
				Vector3 end = list [lastv];
				Vector3 diff = end - start;

				List<Vector3> l = new List<Vector3> ();
				List<int> arra = new List<int> ();

				for (int k = 1; k < lastv; k++) {
						Vector3 v = list [k];
						// Mathf.Approximately allows for float error, so segments built from
						// rounded coordinates still count as horizontal or vertical.
						bool horizontal =  Mathf.Approximately(diff.y, 0);
						bool vertical =  Mathf.Approximately(diff.x, 0);
						if(horizontal){
								l.Add(new Vector3(v.x,(diff.y /diff.x)* (v.x - start.x) + start.y,0));
						}else if(vertical){
								l.Add(new Vector3(diff.x /diff.y * (v.y - start.y) + start.x,v.y,0));
						}else{
								float t = (float)k / (float)lastv;
								l.Add (start + (diff * t));
						}

						// Worked case with 4 input points: countT = 5 and the list grows to 6. k =
						// 1 adds {1,0,4} and {1,4,3}; k = 2 adds only {2,1,3}. With flip = false
						// each triple is written backwards, e.g. {4,0,1}.
						int[] newt = new int[] { k, k - 1, countT - k};
						arra.AddRange (flip ? newt : newt.Reverse ().ToArray ());
						if (k < lastv - 1) {
								newt = new int[] { k, countT - k, countT - k - 1 };
								arra.AddRange (flip ? newt : newt.Reverse ().ToArray ());
						}
				}
				// Reversed before appending, so the generated points run from the end of the
				// segment back toward its start.
				l.Reverse ();
				list.AddRange (l);
				tempTriangles = arra.ToArray ();
				return list;
		}
		/// <summary>
		/// Returns the rectangle's corners with y negated, so the quad grows downward from the
		/// origin. For (0,0,1,1) it returns (0,0), (0,-1), (1,-1), (1,0).
		/// </summary>
		public Vector3[] QuadVertices(Rect r)
		{
				return new Vector3[] {
						new Vector3(r.x, -r.y, 0),
						new Vector3(r.x, -r.y - r.height, 0),
						new Vector3(r.x + r.width, -r.y - r.height, 0),
						new Vector3(r.x + r.width, -r.y, 0)
				};
		}
		
		public Vector2[] QuadUV(Rect r, Vector2 ? size = null)
		{
				// Without a size, the coordinates are divided by (1,1).
				Vector2 _size = size.HasValue ? size.Value : new Vector2(1, 1);
				float y = _size.y;
				// Flips the vertical axis as size.y - y, so for (0,0,1,1) with no size the UVs
				// before Div are (0,1), (0,0), (1,0), (1,1), matching the QuadVertices corners in
				// order.
				return new Vector2[] {
						new Vector2(r.x, y - r.y).Div(_size),
						new Vector2(r.x, y - r.y - r.height).Div(_size),
						new Vector2(r.x + r.width, y - r.y - r.height).Div(_size),
						new Vector2(r.x + r.width, y - r.y).Div(_size)
				};
		}
}
