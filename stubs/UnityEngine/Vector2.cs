// Stand-in for the Unity engine (UnityEngine); renders nothing.
namespace UnityEngine
{
	/// <summary>A point or direction in 2D.</summary>
	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y){
			this.x = x;
			this.y = y;
		}

		public static Vector2 one {
			get { return new Vector2(1f, 1f); }
		}

		public static float SqrMagnitude(Vector2 a){
			return a.x * a.x + a.y * a.y;
		}

		public static Vector2 operator -(Vector2 a, Vector2 b){
			return new Vector2(a.x - b.x, a.y - b.y);
		}

		public static implicit operator Vector2(Vector3 v){
			return new Vector2(v.x, v.y);
		}
	}
}
