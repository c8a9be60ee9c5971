// Stand-in for the Unity engine (UnityEngine); renders nothing.
using System;

namespace UnityEngine
{
	/// <summary>Float maths as Unity names it.</summary>
	public struct Mathf {
		public const float PI = (float)Math.PI;

		public static float Sin(float f){ return (float)Math.Sin(f); }
		public static float Cos(float f){ return (float)Math.Cos(f); }
		public static float Sqrt(float f){ return (float)Math.Sqrt(f); }
		public static int Max(int a, int b){ return a > b ? a : b; }

		public static int Max(params int[] values){
			int max = values.Length > 0 ? values[0] : 0;
			foreach(int value in values){
				max = Math.Max(max, value);
			}
			return max;
		}

		public static float Clamp(float value, float min, float max){
			return value < min ? min : (value > max ? max : value);
		}

		public static int Clamp(int value, int min, int max){
			return value < min ? min : (value > max ? max : value);
		}

		public static float Clamp01(float value){
			return Clamp(value, 0f, 1f);
		}

		public static float Lerp(float from, float to, float t){
			return from + (to - from) * Clamp01(t);
		}

		public static int CeilToInt(float f){ return (int)Math.Ceiling(f); }
		public static int FloorToInt(float f){ return (int)Math.Floor(f); }
		public static int RoundToInt(float f){ return (int)Math.Round(f); }
	}
}
