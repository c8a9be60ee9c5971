using UnityEngine;

/// <summary>
/// Materials shared by the project's scripts; the shine's shader takes a "_Progress" float.
/// </summary>
public static class ProjectMaterials
{
	public static Material spriteShine = new Material(Shader.Find("Sprites/Shine"));
}
