// Stand-in for the Unity engine (UnityEngine); renders nothing.
namespace UnityEngine
{
	/// <summary>An RGBA colour, components 0..1.</summary>
	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a){
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black {
			get { return new Color(0f, 0f, 0f, 1f); }
		}

		public static Color white {
			get { return new Color(1f, 1f, 1f, 1f); }
		}

		public static Color magenta {
			get { return new Color(1f, 0f, 1f, 1f); }
		}

		public static bool operator ==(Color x, Color y){
			float dr = x.r - y.r, dg = x.g - y.g, db = x.b - y.b, da = x.a - y.a;
			return dr * dr + dg * dg + db * db + da * da < 9.99999944E-11f;
		}

		public static bool operator !=(Color x, Color y){
			return !(x == y);
		}

		public override bool Equals(object other){
			if(!(other is Color)){
				return false;
			}
			Color c = (Color)other;
			return r.Equals(c.r) && g.Equals(c.g) && b.Equals(c.b) && a.Equals(c.a);
		}

		public override int GetHashCode(){
			return r.GetHashCode() ^ g.GetHashCode() << 2 ^ b.GetHashCode() >> 2 ^ a.GetHashCode() >> 1;
		}
	}
}
