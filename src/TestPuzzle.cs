/*
 * Builds a jigsaw puzzle from a texture at startup. makePuzzle gets a random tab-or-notch sign for
 * every side of a width-by-height grid from createPieceCor, then clones PieceSample once per cell
 * under Container and gives each clone its own material and mesh. Each piece mesh is merged from
 * eight triangle fans, two per side, which the getVertice methods build from scaled and rotated
 * copies of the vertCircle outline kept in lstVertCircle. Those methods pass their outline to
 * GetMoreVertices, which leaves triangle indices in the shared tempTriangles field, so each mesh
 * must read that field right after that call. Vertex x and y double as UVs in a 0 to 1 image
 * square, and the merged mesh is shifted so each piece is centred on its own position.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class TestPuzzle : MonoBehaviour
{

    /// <summary>
    /// Name passed to Shader.Find for the new material that each piece gets in makePuzzle.
    /// </summary>
    public string shaderName = "Custom/TransparentColor";

    /// <summary>
    /// Texture put on every piece's material; piece UVs span 0 to 1 across the whole grid, so each
    /// piece shows its own part of it.
    /// </summary>
    public Texture2D Image;

    /// <summary>
    /// Template cloned once per piece; makePuzzle deactivates it only after all clones exist.
    /// </summary>
    public GameObject PieceSample;

    /// <summary>
    /// Parent of every piece; piece positions are set in its local space.
    /// </summary>
    public GameObject Container;

    void Start()
    {
        // Builds a puzzle two pieces wide and one high.
        makePuzzle(Image, 2, 1);
    }

    void Update()
    {


    }

    /// <summary>
    /// Triangle indices left by the most recent GetMoreVertices call; each getVertice method copies
    /// them into its mesh right after that call, before another call can overwrite them.
    /// </summary>
    private int[] tempTriangles;

    #region Piece

    /// <summary>
    /// Tab outline of 47 points in a unit box: it starts at x 0 near the bottom, bulges out to its
    /// tip at (0.98, 0.5), and returns to x 0 near the top. The tip is index 23, which is Length /
    /// 2, so the fan methods split the outline there.
    /// </summary>
    private Vector3[] vertCircle = {
        new Vector3(0 / 2, 0.12f / 2),
        new Vector3(0.04f, 0.13f),
        new Vector3(0.08f, 0.16f),
        new Vector3(0.12f, 0.18f),
        new Vector3(0.16f, 0.19f),
        new Vector3(0.24f, 0.19f),
        new Vector3(0.28f, 0.18f),
        new Vector3(0.32f, 0.16f),
        new Vector3(0.36f, 0.13f),
        new Vector3(0.4f, 0.09f),
        new Vector3(0.44f, 0.06f),
        new Vector3(0.48f, 0.03f),
        new Vector3(0.52f, 0.01f),
        new Vector3(0.56f, 0f),
        new Vector3(0.68f, 0f),
        new Vector3(0.72f, 0.01f),
        new Vector3(0.76f, 0.03f),
        new Vector3(0.8f, 0.06f),
        new Vector3(0.84f, 0.09f),
        new Vector3(0.88f, 0.13f),
        new Vector3(0.92f, 0.2f),
        new Vector3(0.96f, 0.28f),
        new Vector3(0.98f, 0.4f),
        new Vector3(0.98f, 0.5f),
        new Vector3(0.98f, 0.6f),
        new Vector3(0.96f, 0.72f),
        new Vector3(0.92f, 0.8f),
        new Vector3(0.88f, 0.87f),
        new Vector3(0.84f, 0.91f),
        new Vector3(0.8f, 0.94f),
        new Vector3(0.76f, 0.97f),
        new Vector3(0.72f, 0.99f),
        new Vector3(0.68f, 1f),
        new Vector3(0.56f, 1f),
        new Vector3(0.52f, 0.99f),
        new Vector3(0.48f, 0.97f),
        new Vector3(0.44f, 0.94f),
        new Vector3(0.4f, 0.91f),
        new Vector3(0.36f, 0.87f),
        new Vector3(0.32f, 0.84f),
        new Vector3(0.28f, 0.82f),
        new Vector3(0.24f, 0.81f),
        new Vector3(0.16f, 0.81f),
        new Vector3(0.12f, 0.82f),
        new Vector3(0.08f, 0.84f),
        new Vector3(0.04f, 0.87f),
        new Vector3(0f, 0.94f),
    };

    /// <summary>
    /// Rotated, scaled outlines at indices 0 to 3, with tips pointing +y, +x, -y and -x. makePuzzle
    /// appends four on every call and nothing here clears them, so the getVertice methods keep
    /// reading the first call's four.
    /// </summary>
    private List<Vector3[]> lstVertCircle = new List<Vector3[]>();

    /// <summary>
    /// Returns one {top, right, bottom, left} array per cell in row-major order (index i * width +
    /// j), each entry -1 or 1. 1 makes the fan methods draw a tab sticking out of the piece, -1 a
    /// notch cut into it. Sides shared with an earlier neighbour take its value negated so the two
    /// pieces interlock; outer sides are random as well, so no side is flat.
    /// </summary>
    private List<int[]> createPieceCor(int width, int height)
    {

        List<int[]> lstPieceCor = new List<int[]>();

        lstPieceCor = new List<int[]>();

        //Generates a random field of pieces
        for (int i = 0; i < height; i++)
        {
            for (int j = 0; j < width; j++)
            {
                //Left and right points
                int rL;

                if (j == 0)
                {
                    // Random.Range with ints excludes the upper bound, so this draws 0 to 999 and
                    // the parity gives -1 or 1 with even odds.
                    rL = Random.Range(0, 1000) % 2 == 0 ? -1 : 1;
                }
                else
                {
                    // Takes the opposite of the previous cell's right side (index 1), so a tab
                    // always meets a notch.
                    rL = -lstPieceCor[i * width + j - 1][1];
                }

                int rR = Random.Range(0, 1000) % 2 == 0 ? -1 : 1;


                //Top and bottom points
                int rT;

                if (i == 0)
                {
                    rT = Random.Range(0, 1000) % 2 == 0 ? -1 : 1;
                }
                else
                {
                    // Takes the opposite of the bottom side (index 2) of the cell one row back,
                    // which sits width entries earlier.
                    rT = -lstPieceCor[(i - 1) * width + j][2];
                }

                int rB = Random.Range(0, 1000) % 2 == 0 ? -1 : 1;

                // The getVertice methods read cor[0] as top, cor[1] as right, cor[2] as bottom and
                // cor[3] as left, so this order must not change.
                int[] rndP = { rT, rR, rB, rL };

                lstPieceCor.Add(rndP);
            }
        }

        return lstPieceCor;
    }

    /// <summary>
    /// Splits the 0 to 1 image square into a width by height grid inside a margin of floatBound on
    /// every side. Each piece's mesh reaches floatBound past its cell on every side, so tabs have
    /// room to stick out.
    /// </summary>
    void makePuzzle(Texture2D sourceTex, int width = 2, int height = 2)
    {
        int i = 0;
        int j = 0;
        float floatBound = 0;

        int dv = width > height ? width : height;

        // With width 2 and height 1: dv = 2, 1 / (2 * 3 + 2) = 0.125, then times 0.8 gives
        // floatBound 0.1. The margin shrinks as the larger grid side grows.
        floatBound = 1f / (dv * 3 + 2);

        floatBound *= 0.8f;

        // Tabs are scaled by the margin itself; the outline reaches at most 0.98 of its unit
        // length, so a tab stays inside the margin it sticks into.
        float factor = floatBound;

        Vector3[] vertCircleT = new Vector3[vertCircle.Length];
        Vector3[] vertCircleR = new Vector3[vertCircle.Length];
        Vector3[] vertCircleB = new Vector3[vertCircle.Length];
        Vector3[] vertCircleL = new Vector3[vertCircle.Length];

        // Rotating about z maps (x, y) to (-y, x) at 90, (-x, -y) at 180 and (y, -x) at 270, so
        // the tip (0.98, 0.5) ends up pointing +y, -x and -y respectively. Scaling by factor also
        // drops z.
        for (i = 0; i < vertCircle.Length; i++)
        {
            vertCircleT[i] = Quaternion.Euler(0, 0, 90) * vertCircle[i];

            vertCircleT[i] = new Vector3(vertCircleT[i].x * factor, vertCircleT[i].y * factor);

            vertCircleR[i] = Quaternion.Euler(0, 0, 0) * vertCircle[i];

            vertCircleR[i] = new Vector3(vertCircleR[i].x * factor, vertCircleR[i].y * factor);

            vertCircleB[i] = Quaternion.Euler(0, 0, 270) * vertCircle[i];

            vertCircleB[i] = new Vector3(vertCircleB[i].x * factor, vertCircleB[i].y * factor);

            vertCircleL[i] = Quaternion.Euler(0, 0, 180) * vertCircle[i];

            vertCircleL[i] = new Vector3(vertCircleL[i].x * factor, vertCircleL[i].y * factor);
        }

        // The order of these four adds fixes the indices 0 to 3 that the getVertice methods use.
        lstVertCircle.Add(vertCircleT);
        lstVertCircle.Add(vertCircleR);
        lstVertCircle.Add(vertCircleB);
        lstVertCircle.Add(vertCircleL);

        // Inner cell size. With the example floatBound of 0.1, pieceW = 0.8 / 2 = 0.4 and pieceH =
        // 0.8 / 1 = 0.8, so the cells plus two margins fill 0 to 1.
        float pieceW = (1 - floatBound * 2) / width;
        float pieceH = (1 - floatBound * 2) / height;


        //Generates a random field of pieces
        List<int[]> lstPieceCor = createPieceCor(width, height);

        for (i = 0; i < height; i++)
        {
            for (j = 0; j < width; j++)
            {
                GameObject piece = Instantiate(PieceSample) as GameObject;

                piece.transform.parent = Container.transform;

                // Mesh coordinates are in the 0 to 1 image square, so a scale of 1000 makes one
                // image width 1000 local units, matching the position math below.
                piece.transform.localScale = new Vector3(1000, 1000, 1);

                piece.name = "Piece_" + j + "x" + i;

                // Centres the grid on the container. In the 2 by 1 example, j = 1 gives (1 - 0.5)
                // * 400 = 200 and j = 0 gives -200, so the two 400-unit cells meet at 0. The int
                // cast truncates toward zero.
                int x = (int)((j - (width - 1) / 2f) * (1000 * pieceW));
                int y = (int)((i - (height - 1) / 2f) * (1000 * pieceH));

                piece.transform.localPosition = new Vector3(x, y);

                // Placeholder mesh that sits on the filter until the combined mesh replaces it.
                Mesh mesh = new Mesh();
                mesh.hideFlags = HideFlags.DontSave;

                //Let's assign some material to the mesh
                MeshFilter tempFilter = piece.GetComponent<MeshFilter>();
                if (tempFilter == null)
                {
                    tempFilter = piece.gameObject.AddComponent<MeshFilter>();
                }
                tempFilter.sharedMesh = mesh;

                // Each piece gets its own material instance.
                Material tempMat = new Material(Shader.Find(shaderName));
                tempMat.hideFlags = HideFlags.DontSave;

                MeshRenderer tempMr = piece.GetComponent<MeshRenderer>();
                if (tempMr == null)
                {
                    tempMr = piece.gameObject.AddComponent<MeshRenderer>();
                }
                tempMr.castShadows = false;
                tempMr.receiveShadows = false;
                tempMr.material = tempMat;

                tempMat.mainTexture = Image;

                tempFilter.hideFlags = HideFlags.None;
                tempMr.hideFlags = HideFlags.None;




                #region create vertices

                // Cell origin in image space; top is the cell's smaller y and left its smaller x.
                float top = i * pieceH;
                float left = j * pieceW;

                // Two fans per side. Each fan covers half a side, from an inner corner to the tab
                // tip, and reaches in to the piece centre; together the eight cover the whole
                // piece.
                CombineInstance[] combine = new CombineInstance[8];

                // Each call gets the cell widened by floatBound on every side. Inside it, left +
                // boundSize and top + boundSize give the inner corner, and left + width / 2 with
                // top + height / 2 gives the centre.
                combine[0].mesh = getVerticeTop1(top, left, pieceW + floatBound * 2, pieceH + floatBound * 2, lstPieceCor[i * width + j], floatBound);

                combine[1].mesh = getVerticeTop2(top, left, pieceW + floatBound * 2, pieceH + floatBound * 2, lstPieceCor[i * width + j], floatBound);

                combine[2].mesh = getVerticeBottom1(top, left, pieceW + floatBound * 2, pieceH + floatBound * 2, lstPieceCor[i * width + j], floatBound);

                combine[3].mesh = getVerticeBottom2(top, left, pieceW + floatBound * 2, pieceH + floatBound * 2, lstPieceCor[i * width + j], floatBound);

                combine[4].mesh = getVerticeRight1(top, left, pieceW + floatBound * 2, pieceH + floatBound * 2, lstPieceCor[i * width + j], floatBound);

                combine[5].mesh = getVerticeRight2(top, left, pieceW + floatBound * 2, pieceH + floatBound * 2, lstPieceCor[i * width + j], floatBound);

                combine[6].mesh = getVerticeLeft1(top, left, pieceW + floatBound * 2, pieceH + floatBound * 2, lstPieceCor[i * width + j], floatBound);

                combine[7].mesh = getVerticeLeft2(top, left, pieceW + floatBound * 2, pieceH + floatBound * 2, lstPieceCor[i * width + j], floatBound);

                Matrix4x4 combineMat = Matrix4x4.identity;

                // Moves the piece centre to the mesh origin: for j = 1, i = 0 in the example, m03
                // = -(0.1 + 1.5 * 0.4) = -0.7 and m13 = -(0.1 + 0.5 * 0.8) = -0.5. CombineMeshes
                // transforms positions but not UVs, so the texture region stays in place.
                combineMat.m03 = -(floatBound + ((j + 0.5f) * pieceW));
                combineMat.m13 = -(floatBound + ((i + 0.5f) * pieceH));

                for (int k = 0; k < combine.Length; k++)
                {
                    combine[k].transform = combineMat;
                }

                // The placeholder is destroyed, and a fresh mesh receives the combined geometry
                // before it is assigned to the filter below.
                Destroy(mesh);
                mesh = new Mesh();

                mesh.CombineMeshes(combine);

                // CombineMeshes has already copied the geometry into the target, so the eight part
                // meshes can be destroyed now.
                for (int k = 0; k < combine.Length; k++)
                {
                    Destroy(combine[k].mesh);
                }


                mesh.RecalculateBounds();

                tempFilter.mesh = mesh;

                #endregion
            }
        }

        // Hides the template only after the loop, so every clone was copied while it was still
        // active.
        PieceSample.SetActive(false);

    }

    /// <summary>
    /// Returns count copies of val, so every vertex of a part mesh gets the same normal.
    /// </summary>
    private Vector3[] GetNormals(int count, Vector3 val)
    {
        Vector3[] normalsNew = new Vector3[(int)count];
        for (int ii = 0; ii < count; ++ii)
        {
            normalsNew[ii] = val;
        }
        return normalsNew;
    }

    /// <summary>
    /// 分割多个点，等分
    /// </summary>
    private List<Vector3> GetMoreVertices(List<Vector3> list, bool flip)
    {
        int length = list.Count;
        int half = length - 1;
        // With five points, half = 4 and totalTris = 7. The three chord points land in reverse
        // order at indices 5, 6 and 7, so totalTris is the last index.
        int totalTris = 2 * (length - 2) + 1;

        Vector3 A = list[0];
        Vector3 B = list[half];

        Vector3 normal = B - A;

        List<Vector3> vertices = new List<Vector3>();
        List<int> triangles = new List<int>();


        // Only inner points 1 to half - 1 get a chord point; A and B act as their own.
        for (int i = 1; i < half; i++)
        {
            Vector3 vert = list[i];

            // On a level chord, each point drops onto it at its own x. On an upright chord, it
            // drops at its own y. On any other chord, points are spread evenly, i / half of the
            // way from A.
            bool b = Mathf.Approximately(normal.y, 0);

            bool b1 = Mathf.Approximately(normal.x, 0);

            if (b)
            {
                vertices.Add(new Vector3(vert.x, normal.y / normal.x * (vert.x - A.x) + A.y, 0));
            }
            else if (b1)
            {
                vertices.Add(new Vector3(normal.x / normal.y * (vert.y - A.y) + A.x, vert.y, 0));
            }
            else
            {
                float scale = (float)i / (float)half;
                vertices.Add(A + normal * scale);
            }

            // Joins outline points i - 1 and i with chord index totalTris - i. In the five-point
            // example, i = 1 gives 1, 0, 6 and then 1, 6, 5, while i = 3 gives 3, 2, 4, ending on
            // B at index 4.
            int[] tmpTriangles = new[] { i, i - 1, totalTris - i };
            triangles.AddRange(flip ? tmpTriangles : tmpTriangles.Reverse().ToArray());

            // Skipped on the last step, where totalTris - i is already B.
            if (i < half - 1)
            {
                tmpTriangles = new[] { i, totalTris - i, totalTris - i - 1 };
                triangles.AddRange(flip ? tmpTriangles : tmpTriangles.Reverse().ToArray());
            }
        }

        // After reversing, the chord point of list[k] sits at index 2 * length - 2 - k, which the
        // index formulas above rely on.
        vertices.Reverse();

        list.AddRange(vertices);

        tempTriangles = triangles.ToArray();

        return list;
    }

    #region 顶都凸

    /// <summary>
    /// 顶都凸
    /// </summary>
    private Mesh getVerticeTop1(float top, float left, float width, float height, int[] cor, float boundSize)
    {
        List<Vector3> listT = new List<Vector3>();
        Vector3 v;

        if (cor[0] > 0)
        {
            // With the centre first and the tab tip last, the chord runs from the centre to the
            // tip at the same x, so chord points line up with outline points by y.
            listT.Add(new Vector3(left + width / 2, top + height / 2));
            listT.Add(new Vector3(left + boundSize, top + boundSize));

            Vector3[] circleR = lstVertCircle[2].Clone() as Vector3[];

            foreach (var item in circleR)
            {
                // The x offset, left + width / 2 - boundSize / 2, plus the tip's 0.5 * boundSize,
                // puts the tip exactly on the centre's x.
                v = item + new Vector3(left + (width + boundSize) / 2 - boundSize, top + boundSize);

                listT.Add(new Vector3(v.x, v.y, v.z));

                // Stops at the first tab point that reaches the centre's x, so only the part up to
                // the tip is used; getVerticeTop2 draws from the tip onward.
                if (v.x >= left + width / 2)
                {
                    break;
                }
            }

            listT = GetMoreVertices(listT, true);
        }
        else if (cor[0] < 0)
        {
            listT.Add(new Vector3(left + boundSize, top + boundSize));

            Vector3[] circleR = lstVertCircle[0].Clone() as Vector3[];

            // Reversed so the notch is walked from its left end toward its tip, keeping the
            // corner-first order.
            circleR = circleR.Reverse().ToArray();

            foreach (var item in circleR)
            {
                v = item + new Vector3(left + width / 2 + boundSize / 2, top + boundSize);

                listT.Add(new Vector3(v.x, v.y, v.z));

                if (v.x >= left + width / 2)
                {
                    break;
                }
            }

            // With the corner first and the centre last, the chord is diagonal, so chord points
            // are spread evenly by index.
            listT.Add(new Vector3(left + width / 2, top + height / 2));

            listT = GetMoreVertices(listT, true);
        }

        Mesh meshT = new Mesh();

        meshT.hideFlags = HideFlags.DontSave;

        meshT.vertices = listT.ToArray();

        meshT.normals = GetNormals(meshT.vertexCount, Vector3.one * 100);

        // UVs reuse image-space x and y, so the piece samples the texture at its own place in the
        // 0 to 1 square.
        meshT.uv = listT.Select(p => new Vector2(p.x, p.y)).ToArray();

        // Must come after the GetMoreVertices call above, which produced these indices.
        meshT.triangles = tempTriangles;

        meshT.RecalculateBounds();

        return meshT;
    }

    /// <summary>
    /// 顶都凸
    /// </summary>
    private Mesh getVerticeTop2(float top, float left, float width, float height, int[] cor, float boundSize)
    {
        List<Vector3> listT = new List<Vector3>();
        Vector3 v;

        if (cor[0] > 0)
        {
            Vector3[] circleR = lstVertCircle[2].Clone() as Vector3[];

            for (int i = circleR.Length / 2; i < circleR.Length; i++)
            {
                Vector3 item = circleR[i];

                v = item + new Vector3(left + (width + boundSize) / 2 - boundSize, top + boundSize);

                listT.Add(new Vector3(v.x, v.y, v.z));
            }

            listT.Add(new Vector3(left + width - boundSize, top + boundSize));

            listT.Add(new Vector3(left + width / 2, top + height / 2));

            listT = GetMoreVertices(listT, true);
        }
        else if (cor[0] < 0)
        {
            // With the centre first and the corner last, the chord is diagonal; the notch half
            // runs from its tip to its right end.
            listT.Add(new Vector3(left + width / 2, top + height / 2));

            Vector3[] circleR = lstVertCircle[0].Clone() as Vector3[];

            circleR = circleR.Reverse().ToArray();

            int hf = circleR.Length / 2;

            for (int i = hf; i < circleR.Length; i++)
            {
                Vector3 item = circleR[i];

                v = item + new Vector3(left + width / 2 + boundSize / 2, top + boundSize);

                listT.Add(new Vector3(v.x, v.y, v.z));
            }

            listT.Add(new Vector3(left + width - boundSize, top + boundSize));

            listT = GetMoreVertices(listT, true);
        }

        Mesh meshT = new Mesh();

        meshT.hideFlags = HideFlags.DontSave;

        meshT.vertices = listT.ToArray();

        meshT.normals = GetNormals(meshT.vertexCount, Vector3.one * 100);

        meshT.uv = listT.Select(p => new Vector2(p.x, p.y)).ToArray();

        meshT.triangles = tempTriangles;

        meshT.RecalculateBounds();

        return meshT;
    }

    /// <summary>
    /// 右都凸
    /// </summary>
    private Mesh getVerticeRight1(float top, float left, float width, float height, int[] cor, float boundSize)
    {
        List<Vector3> listR = new List<Vector3>();
        Vector3 v;

        if (cor[1] > 0)
        {
            listR.Add(new Vector3(left + width / 2, top + height / 2));
            listR.Add(new Vector3(left + width - boundSize, top + boundSize));

            Vector3[] circleR = lstVertCircle[1].Clone() as Vector3[];

            // i <= Length / 2 keeps indices 0 to 23 and ends on the tip, where getVerticeRight2
            // starts.
            for (int i = 0; i <= circleR.Length / 2; i++)
            {
                Vector3 item = circleR[i];

                // The y offset, top + height / 2 - boundSize / 2, plus the tip's 0.5 * boundSize,
                // puts the tip level with the centre, so the chord is level.
                v = item + new Vector3(left + width - boundSize, top + (height - boundSize) / 2);

                listR.Add(new Vector3(v.x, v.y, v.z));
            }

            listR = GetMoreVertices(listR, true);
        }
        else if (cor[1] < 0)
        {
            listR.Add(new Vector3(left + width - boundSize, top + boundSize));

            Vector3[] circleR = lstVertCircle[3].Clone() as Vector3[];

            circleR = circleR.Reverse().ToArray();

            for (int i = 0; i <= circleR.Length / 2; i++)
            {
                Vector3 item = circleR[i];

                // The -x shape spans y from 0 down to -boundSize, so its offset is boundSize
                // higher than for the +x shape, which again lands the tip on the centre's y.
                v = item + new Vector3(left + width - boundSize, top + (height - boundSize) / 2 + boundSize);

                listR.Add(new Vector3(v.x, v.y, v.z));
            }

            listR.Add(new Vector3(left + width / 2, top + height / 2));

            listR = GetMoreVertices(listR, true);

        }

        Mesh meshR = new Mesh();

        meshR.hideFlags = HideFlags.DontSave;

        meshR.vertices = listR.ToArray();

        meshR.normals = GetNormals(meshR.vertexCount, Vector3.one * 100);

        meshR.uv = listR.Select(p => new Vector2(p.x, p.y)).ToArray();

        meshR.triangles = tempTriangles;

        meshR.RecalculateBounds();

        return meshR;
    }

    /// <summary>
    /// 右都凸
    /// </summary>
    private Mesh getVerticeRight2(float top, float left, float width, float height, int[] cor, float boundSize)
    {
        List<Vector3> listR = new List<Vector3>();
        Vector3 v;

        if (cor[1] > 0)
        {

            Vector3[] circleR = lstVertCircle[1].Clone() as Vector3[];

            for (int i = circleR.Length / 2; i < circleR.Length; i++)
            {
                Vector3 item = circleR[i];

                v = item + new Vector3(left + width - boundSize, top + (height - boundSize) / 2);

                listR.Add(new Vector3(v.x, v.y, v.z));
            }

            listR.Add(new Vector3(left + width - boundSize, top + height - boundSize));

            listR.Add(new Vector3(left + width / 2, top + height / 2));

            listR = GetMoreVertices(listR, true);
        }
        else if (cor[1] < 0)
        {
            listR.Add(new Vector3(left + width / 2, top + height / 2));

            Vector3[] circleR = lstVertCircle[3].Clone() as Vector3[];

            circleR = circleR.Reverse().ToArray();

            for (int i = circleR.Length / 2; i < circleR.Length; i++)
            {
                Vector3 item = circleR[i];

                v = item + new Vector3(left + width - boundSize, top + (height - boundSize) / 2 + boundSize);

                listR.Add(new Vector3(v.x, v.y, v.z));
            }

            listR.Add(new Vector3(left + width - boundSize, top + height - boundSize));


            listR = GetMoreVertices(listR, true);

        }

        Mesh meshR = new Mesh();

        meshR.hideFlags = HideFlags.DontSave;

        meshR.vertices = listR.ToArray();

        meshR.normals = GetNormals(meshR.vertexCount, Vector3.one * 100);

        meshR.uv = listR.Select(p => new Vector2(p.x, p.y)).ToArray();

        meshR.triangles = tempTriangles;

        meshR.RecalculateBounds();

        return meshR;
    }

    /// <summary>
    /// 底都凸
    /// </summary>
    private Mesh getVerticeBottom1(float top, float left, float width, float height, int[] cor, float boundSize)
    {
        List<Vector3> listT = new List<Vector3>();
        Vector3 v;

        if (cor[2] > 0)
        {
            listT.Add(new Vector3(left + width / 2, top + height / 2));
            listT.Add(new Vector3(left + width - boundSize, top + height - boundSize));

            Vector3[] circleR = lstVertCircle[0].Clone() as Vector3[];

            for (int i = 0; i <= circleR.Length / 2; i++)
            {
                Vector3 item = circleR[i];

                v = item + new Vector3(left + (width + boundSize) / 2, top + height - boundSize);

                listT.Add(new Vector3(v.x, v.y, v.z));
            }

            listT = GetMoreVertices(listT, true);
        }
        else if (cor[2] < 0)
        {
            listT.Add(new Vector3(left + width / 2, top + height / 2));

            Vector3[] circleR = lstVertCircle[2].Clone() as Vector3[];

            circleR = circleR.Reverse().ToArray();

            // Walks from the tip at reversed index 23 down to index 1, toward the notch's right
            // end.
            for (int i = circleR.Length / 2; i > 0; i--)
            {
                Vector3 item = circleR[i];

                v = item + new Vector3(left + (width - boundSize) / 2, top + height - boundSize);

                listT.Add(new Vector3(v.x, v.y, v.z));
            }

            listT.Add(new Vector3(left + width - boundSize, top + height - boundSize));

            // Passes flip as false, reversing the winding that the tab branch above uses.
            listT = GetMoreVertices(listT, false);
        }

        Mesh meshT = new Mesh();

        meshT.hideFlags = HideFlags.DontSave;

        meshT.vertices = listT.ToArray();

        meshT.normals = GetNormals(meshT.vertexCount, Vector3.one * 100);

        meshT.uv = listT.Select(p => new Vector2(p.x, p.y)).ToArray();

        meshT.triangles = tempTriangles;

        meshT.RecalculateBounds();

        return meshT;
    }

    /// <summary>
    /// 底都凸
    /// </summary>
    private Mesh getVerticeBottom2(float top, float left, float width, float height, int[] cor, float boundSize)
    {
        List<Vector3> listT = new List<Vector3>();
        Vector3 v;

        if (cor[2] > 0)
        {
            Vector3[] circleR = lstVertCircle[0].Clone() as Vector3[];

            for (int i = circleR.Length / 2; i < circleR.Length; i++)
            {
                Vector3 item = circleR[i];

                v = item + new Vector3(left + width / 2 + boundSize / 2, top + height - boundSize);

                listT.Add(new Vector3(v.x, v.y, v.z));
            }

            listT.Add(new Vector3(left + boundSize, top + height - boundSize));

            listT.Add(new Vector3(left + width / 2, top + height / 2));

            listT = GetMoreVertices(listT, true);
        }
        else if (cor[2] < 0)
        {
            listT.Add(new Vector3(left + width / 2, top + height / 2));

            Vector3[] circleR = lstVertCircle[2].Clone() as Vector3[];

            circleR = circleR.Reverse().ToArray();

            for (int i = circleR.Length / 2; i < circleR.Length; i++)
            {
                Vector3 item = circleR[i];

                v = item + new Vector3(left + width / 2 - boundSize / 2, top + height - boundSize);

                listT.Add(new Vector3(v.x, v.y, v.z));
            }

            listT.Add(new Vector3(left + boundSize, top + height - boundSize));

            listT = GetMoreVertices(listT, true);
        }

        Mesh meshT = new Mesh();

        meshT.hideFlags = HideFlags.DontSave;

        meshT.vertices = listT.ToArray();

        meshT.normals = GetNormals(meshT.vertexCount, Vector3.one * 100);

        meshT.uv = listT.Select(p => new Vector2(p.x, p.y)).ToArray();

        meshT.triangles = tempTriangles;

        meshT.RecalculateBounds();

        return meshT;
    }

    /// <summary>
    /// 左都凸
    /// </summary>
    private Mesh getVerticeLeft1(float top, float left, float width, float height, int[] cor, float boundSize)
    {
        List<Vector3> listT = new List<Vector3>();
        Vector3 v;

        if (cor[3] > 0)
        {
            Vector3[] circleR = lstVertCircle[3].Clone() as Vector3[];

            // Walks the -x shape backwards from the tip (23) to index 0, so the tip comes first
            // and becomes A, level with the centre, which comes last.
            for (int i = circleR.Length / 2; i >= 0; i--)
            {
                Vector3 item = circleR[i];

                v = item + new Vector3(left + boundSize, top + (height + boundSize) / 2);

                listT.Add(new Vector3(v.x, v.y, v.z));
            }

            listT.Add(new Vector3(left + boundSize, top + height - boundSize));

            listT.Add(new Vector3(left + width / 2, top + height / 2));

            listT = GetMoreVertices(listT, false);
        }
        else if (cor[3] < 0)
        {
            listT.Add(new Vector3(left + width / 2, top + height / 2));

            Vector3[] circleR = lstVertCircle[1].Clone() as Vector3[];

            circleR = circleR.Reverse().ToArray();

            for (int i = circleR.Length / 2; i >= 0; i--)
            {
                Vector3 item = circleR[i];

                v = item + new Vector3(left + boundSize, top + (height - boundSize) / 2);

                listT.Add(new Vector3(v.x, v.y, v.z));
            }

            listT.Add(new Vector3(left + boundSize, top + height - boundSize));

            listT = GetMoreVertices(listT, false);

        }

        Mesh meshT = new Mesh();

        meshT.hideFlags = HideFlags.DontSave;

        meshT.vertices = listT.ToArray();

        meshT.normals = GetNormals(meshT.vertexCount, Vector3.one * 100);

        meshT.uv = listT.Select(p => new Vector2(p.x, p.y)).ToArray();

        meshT.triangles = tempTriangles;

        meshT.RecalculateBounds();

        return meshT;
    }

    /// <summary>
    /// 左都凸
    /// </summary>
    private Mesh getVerticeLeft2(float top, float left, float width, float height, int[] cor, float boundSize)
    {
        List<Vector3> listT = new List<Vector3>();
        Vector3 v;

        if (cor[3] > 0)
        {
            Vector3[] circleR = lstVertCircle[3].Clone() as Vector3[];

            for (int i = circleR.Length / 2; i < circleR.Length; i++)
            {
                Vector3 item = circleR[i];

                v = item + new Vector3(left + boundSize, top + (height + boundSize) / 2);

                listT.Add(new Vector3(v.x, v.y, v.z));
            }

            listT.Add(new Vector3(left + boundSize, top + boundSize));

            listT.Add(new Vector3(left + width / 2, top + height / 2));


            listT = GetMoreVertices(listT, true);
        }
        else if (cor[3] < 0)
        {
            listT.Add(new Vector3(left + width / 2, top + height / 2));

            Vector3[] circleR = lstVertCircle[1].Clone() as Vector3[];

            circleR = circleR.Reverse().ToArray();

            for (int i = circleR.Length / 2; i < circleR.Length; i++)
            {
                Vector3 item = circleR[i];

                v = item + new Vector3(left + boundSize, top + (height - boundSize) / 2);

                listT.Add(new Vector3(v.x, v.y, v.z));
            }

            listT.Add(new Vector3(left + boundSize, top + boundSize));

            listT = GetMoreVertices(listT, true);

        }

        Mesh meshT = new Mesh();

        meshT.hideFlags = HideFlags.DontSave;

        meshT.vertices = listT.ToArray();

        // This fan's normals are -0.01 on every axis, while the other seven fans use 100 on every
        // axis.
        meshT.normals = GetNormals(meshT.vertexCount, -Vector3.one * 0.01f);

        meshT.uv = listT.Select(p => new Vector2(p.x, p.y)).ToArray();

        meshT.triangles = tempTriangles;

        meshT.RecalculateBounds();

        return meshT;
    }

    #endregion

    /// <summary>
    /// Builds the whole piece outline as one list: inner corner, top side, corner, right side,
    /// corner, bottom side, corner, left side, with each side's full tab or notch shape between its
    /// corners. Unlike the fan methods, it makes no triangles and writes no fields.
    /// </summary>
    List<Vector3> getVertice(float top, float left, float width, float height, int[] cor, float boundSize)
    {
        List<Vector3> listT = new List<Vector3>();
        Vector3 v;
        listT.Add(new Vector3(left + boundSize, top + boundSize));

        if (cor[0] > 0)
        {
            Vector3[] circleR = lstVertCircle[2].Clone() as Vector3[];

            foreach (var item in circleR)
            {

                v = item + new Vector3(left + (width + boundSize) / 2 - boundSize, top + boundSize);

                listT.Add(new Vector3(v.x, v.y, v.z));
            }
        }
        else if (cor[0] < 0)
        {
            Vector3[] circleR = lstVertCircle[0].Clone() as Vector3[];

            circleR = circleR.Reverse().ToArray();

            foreach (var item in circleR)
            {

                v = item + new Vector3(left + (width - boundSize) / 2, top + boundSize);

                listT.Add(new Vector3(v.x, v.y, v.z));
            }
        }

        listT.Add(new Vector3(left + width - boundSize, top + boundSize));


        if (cor[1] > 0)
        {

            foreach (var item in lstVertCircle[1])
            {

                v = item + new Vector3(left + width - boundSize, top + (height - boundSize) / 2);

                listT.Add(new Vector3(v.x, v.y, v.z));
            }
        }
        else if (cor[1] < 0)
        {
            Vector3[] circleR = lstVertCircle[3].Clone() as Vector3[];

            circleR = circleR.Reverse().ToArray();

            int j = 0;

            foreach (var item in circleR)
            {
                // For a notch on the right, only the first Length / 2 points of the reversed shape
                // (indices 0 to 22) are added.
                if (j < circleR.Length / 2)
                {
                    v = item + new Vector3(left + width - boundSize, top + (height - boundSize) / 2 + boundSize);

                    listT.Add(new Vector3(v.x, v.y, v.z));
                }
                else
                {
                    break;
                }

                j++;
            }
        }

        listT.Add(new Vector3(left + width - boundSize, top + height - boundSize));


        if (cor[2] > 0)
        {
            foreach (var item in lstVertCircle[0])
            {
                v = item + new Vector3(left + boundSize * 3, top + height - boundSize);

                listT.Add(new Vector3(v.x, v.y, v.z));
            }
        }
        else if (cor[2] < 0)
        {
            foreach (var item in lstVertCircle[2])
            {
                v = item + new Vector3(boundSize * 2, top + height - boundSize);

                // Subtracting from left + width mirrors the -y shape in x, so its points run in
                // reverse x order.
                listT.Add(new Vector3(left + width - v.x, v.y, v.z));
            }
        }


        listT.Add(new Vector3(left + boundSize, top + height - boundSize));

        if (cor[3] > 0)
        {
            foreach (var item in lstVertCircle[3])
            {

                v = item + new Vector3(left + boundSize, top + (height - boundSize) / 2 + boundSize);

                listT.Add(new Vector3(v.x, v.y, v.z));
            }
        }
        else if (cor[3] < 0)
        {
            Vector3[] circleR = lstVertCircle[1].Clone() as Vector3[];

            circleR = circleR.Reverse().ToArray();

            foreach (var item in circleR)
            {

                v = item + new Vector3(left + boundSize, top + (height - boundSize) / 2);

                listT.Add(new Vector3(v.x, v.y, v.z));
            }
        }

        return listT;
    }

    #endregion
}
