namespace UnityEngine
{
	/// <summary>Marks a private field for the inspector; the prefab loader still sets public fields only.</summary>
	[System.AttributeUsage(System.AttributeTargets.Field)]
	public sealed class SerializeField : System.Attribute {
	}
}
