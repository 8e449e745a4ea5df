// Stands in for the Unity engine's renderer, GUI and audio device: meshes, materials, textures, colliders, GUI drawing and audio keep their data and print what plays; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
        public Vector3[] normals = new Vector3[0];
        public Bounds bounds;

        public int vertexCount { get { return vertices.Length; } }

        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = new Bounds(); return; }
            var min = new Vector3(vertices.Min(v => v.x), vertices.Min(v => v.y), vertices.Min(v => v.z));
            var max = new Vector3(vertices.Max(v => v.x), vertices.Max(v => v.y), vertices.Max(v => v.z));
            bounds = new Bounds { center = (min + max) / 2, size = max - min };
        }

        /// <summary>Each vertex gets the normalised sum of the face normals of its triangles.</summary>
        public void RecalculateNormals()
        {
            var sums = new Vector3[vertices.Length];
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                int a = triangles[i], b = triangles[i + 1], c = triangles[i + 2];
                Vector3 n = Vector3.Cross(vertices[b] - vertices[a], vertices[c] - vertices[a]);
                sums[a] += n; sums[b] += n; sums[c] += n;
            }
            normals = sums.Select(n => n.normalized).ToArray();
        }

        /// <summary>Joins the meshes into this one, each moved by its matrix, with its triangles offset.</summary>
        public void CombineMeshes(CombineInstance[] combine)
        {
            var verts = new List<Vector3>();
            var uvs = new List<Vector2>();
            var tris = new List<int>();
            foreach (CombineInstance ci in combine)
            {
                if (ci.mesh == null) continue;
                int offset = verts.Count;
                verts.AddRange(ci.mesh.vertices.Select(v => ci.transform.MultiplyPoint(v)));
                uvs.AddRange(ci.mesh.uv);
                tris.AddRange(ci.mesh.triangles.Select(t => t + offset));
            }
            vertices = verts.ToArray();
            uv = uvs.ToArray();
            // Only vertices, uv and triangles are combined here; normals keep whatever this mesh
            // held before, whereas Unity's CombineMeshes also carries over the source meshes'
            // normals.
            triangles = tris.ToArray();
            RecalculateBounds();
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        /// <summary>
        /// The getter hands back the shared mesh itself, whereas Unity's mesh getter gives the
        /// filter its own copy, so edits here also reach every filter sharing it.
        /// </summary>
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }

    public class MeshRenderer : Component
    {
        public Material material;
        public bool castShadows = true;
        public bool receiveShadows = true;
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        /// <summary>
        /// Any non-empty name yields a shader, made on first request and reused after, whereas
        /// Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (!shaders.TryGetValue(name, out Shader shader)) shaders[name] = shader = new Shader { name = name };
            return shader;
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public Material(Shader shader) { this.shader = shader; }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class BoxCollider : Component
    {
        public Vector3 size = Vector3.one;
        public bool enabled = true;
    }

    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static Color color = Color.white;
        public static Color contentColor = Color.white;

        /// <summary>What the last DrawTexture drew: its rectangle, texture, GUI matrix and colour.</summary>
        public static Rect drawnRect;
        public static Texture drawnTexture;
        public static Matrix4x4 drawnMatrix;
        public static Color drawnColor;

        public static void DrawTexture(Rect position, Texture image)
        {
            drawnRect = position;
            drawnTexture = image;
            drawnMatrix = matrix;
            drawnColor = color;
        }
    }

    public static class GUIUtility
    {
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot)
        {
            GUI.matrix = AroundPivot(Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scale.x, scale.y, 1)), pivot) * GUI.matrix;
        }

        public static void RotateAroundPivot(float angle, Vector2 pivot)
        {
            GUI.matrix = AroundPivot(Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0, 0, angle), Vector3.one), pivot) * GUI.matrix;
        }

        static Matrix4x4 AroundPivot(Matrix4x4 m, Vector2 pivot)
        {
            return Matrix4x4.TRS(pivot, Quaternion.identity, Vector3.one) * m * Matrix4x4.TRS(-(Vector3)pivot, Quaternion.identity, Vector3.one);
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    /// <summary>A sound device stand-in: prints each play and each stop.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        double startedAt = -1;

        public bool isPlaying
        {
            get { return startedAt >= 0 && clip != null && (loop || Engine.now < startedAt + clip.length); }
        }

        public void Play()
        {
            startedAt = Engine.now;
            Console.WriteLine("[sound] play " + (clip != null ? clip.name : "nothing") + (loop ? " (loop)" : ""));
        }

        public void Stop()
        {
            if (isPlaying) Console.WriteLine("[sound] stop " + clip.name);
            startedAt = -1;
        }
    }
}
