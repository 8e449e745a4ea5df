/*
 * Draws texture on one quad mesh attached to this GameObject. RefreshMesh takes the quad's
 * rectangle and lazily creates the mesh, MeshFilter, material and MeshRenderer, or destroys the
 * renderer, filter and material when no texture is set. MeshUtils supplies the four corners with y
 * flipped downward and UVs in the same corner order.
 */
using UnityEngine;

public class TextureView : MonoBehaviour {

	public Texture2D texture;
	protected Vector2[] _uvs;
	protected Mesh _mesh;
	protected Material _material;
	protected MeshFilter _filter;
	protected MeshRenderer _renderer;
	/// <summary>
	/// Shader looked up by name when the material is first created.
	/// </summary>
	public string shaderName = "Custom/OutlineToonShader"; 

	/// <summary>
	/// For the unit rect these UVs are (0,1), (0,0), (1,0), (1,1), one per QuadVertices corner:
	/// top-left, bottom-left, bottom-right, top-right.
	/// </summary>
	protected static readonly Vector2[] quadUVs = MeshUtils.QuadUV (new Rect (0, 0, 1.0f, 1.0f));
	/// <summary>
	/// Two triangles over those corners: 0-2-1 and 3-2-0.
	/// </summary>
	protected static readonly int[] quadTriads = new int[] { 0, 2, 1, 3, 2, 0 };

	protected void RefreshMesh(Rect viewRect){
		
		// With no texture the components and material are destroyed at once; the mesh is kept for
		// the next call.
		if (texture == null) {
			if(_renderer != null) DestroyImmediate(_renderer);
			if(_filter != null) DestroyImmediate(_filter);
			if(_material != null) DestroyImmediate(_material);
			return;
		}
		
		if (_mesh == null) {
			_mesh = new Mesh();
			// DontSave keeps the generated mesh out of saved scenes.
			_mesh.hideFlags = HideFlags.DontSave;
		}
		
		
		// Existing components are reused, so repeated calls do not stack MeshFilters or
		// MeshRenderers.
		_filter = GetComponent<MeshFilter> () as MeshFilter;
		if (_filter == null) _filter = gameObject.AddComponent<MeshFilter>() as MeshFilter;
		_filter.sharedMesh = _mesh;
		
		if(_material == null) {
			_material = new Material(Shader.Find(shaderName));
			_material.hideFlags = HideFlags.DontSave;
		}
		
		_renderer = GetComponent<MeshRenderer>() as MeshRenderer;
		if(_renderer == null) _renderer = gameObject.AddComponent<MeshRenderer>() as MeshRenderer;
		_renderer.castShadows = false;
		_renderer.receiveShadows = false;
		_renderer.material = _material;
		_material.mainTexture = texture;
		
		_filter.hideFlags = HideFlags.None;
		_renderer.hideFlags = HideFlags.None;
		
		_uvs = quadUVs;
		
		Rect r = viewRect;
		
		// Rect y grows downward, so vertices use -y; the rect (0, 0, 100, 50) gives (0,0),
		// (0,-50), (100,-50), (100,0).
		_mesh.vertices = MeshUtils.QuadVertices(r);
		_mesh.triangles = quadTriads;
		_mesh.uv = _uvs;
		
		_mesh.RecalculateBounds();
		_mesh.RecalculateNormals();
	}

}

internal static class MeshUtils
{
	/// <summary>
	/// Corner order must match QuadUV's so each vertex gets its matching UV.
	/// </summary>
	public static Vector3[] QuadVertices(this Rect r) {
		return new Vector3[] {
			new Vector3(r.x, -r.y), 
			new Vector3(r.x, -r.y - r.height), 
			new Vector3(r.x + r.width, -r.y - r.height), 
			new Vector3(r.x + r.width, -r.y)
		};
	}
	/// <summary>
	/// With a size, pixel coordinates are flipped against the height and scaled into 0..1. For
	/// example, r (0, 0, 32, 32) with size (64, 64) gives (0, 64)/64 = (0, 1) and then (0, 32)/64 =
	/// (0, 0.5).
	/// </summary>
	public static Vector2[] QuadUV(this Rect r, Vector2? size = null) {
		Vector2 sz = size ?? new Vector2 (1, 1);
		var sH = sz.y;
		return new Vector2[] {
			new Vector2(r.x, sH - r.y).Div(sz),
			new Vector2(r.x, sH - r.y - r.height).Div(sz),
			new Vector2(r.x + r.width, sH - r.y - r.height).Div(sz),
			new Vector2(r.x + r.width, sH - r.y).Div(sz)
		};
	}

	/// <summary>
	/// Component-wise division, used to normalize UVs.
	/// </summary>
	public static Vector2 Div(this Vector2 v1, Vector2 v2)
	{
		return new Vector2(v1.x / v2.x, v1.y / v2.y);
	}
}
