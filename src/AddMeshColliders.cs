/*
 * Gives every child of this object a MeshCollider built from the mesh its MeshFilter draws, and
 * marks each child static. It also switches each child's material to the shader found by name and
 * binds three textures with one shared tiling scale. The work happens once in Start, so children
 * added later get none of it.
 */
using UnityEngine;

public class AddMeshColliders : MonoBehaviour {

	public Texture2D terrTextureX;
	public Texture2D terrTextureY;
	public Texture2D terrTextureZ;
	/// <summary>
	/// Tiling of 2048 by 2048, passed to SetTextureScale for each of the three texture slots.
	/// </summary>
	private Vector2 scale = new Vector2(2048, 2048);

	void Start () 
	{
		// hard code the shader for bug demo.
		Shader terrShader = Shader.Find("testShader3");
		for (int i = 0; i < transform.GetChildCount(); i++)
		{
			GameObject child = transform.GetChild(i).gameObject;
			Mesh child_mesh = child.GetComponent<MeshFilter>().mesh;

			child.AddComponent(typeof(MeshCollider));
			// The collider reuses the render mesh, so collisions follow the visible shape.
			child.GetComponent<MeshCollider>().sharedMesh = child_mesh;

			child.isStatic = true;
			child.renderer.material.shader = terrShader;
			child.renderer.material.SetTexture("_xTexture", terrTextureX);
			child.renderer.material.SetTexture("_yTexture", terrTextureY);
			child.renderer.material.SetTexture("_zTexture", terrTextureZ);
			child.renderer.material.SetTextureScale("_xTexture", scale);
			child.renderer.material.SetTextureScale("_yTexture", scale);
			child.renderer.material.SetTextureScale("_zTexture", scale);
		}
	}
}
