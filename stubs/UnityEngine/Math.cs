// Stand-in for the Unity engine, not the engine: vectors, rotations and the math the scripts call.
namespace UnityEngine {
	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y){
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }

		public void Normalize(){
			float magnitude = Mathf.Sqrt(x * x + y * y);
			if(magnitude > 0) this = this * (1 / magnitude);
		}

		public static Vector2 operator +(Vector2 a, Vector2 b){ return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator *(Vector2 a, float d){ return new Vector2(a.x * d, a.y * d); }
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return Mathf.Sqrt(sqrMagnitude); } }
		public float this[int axis] { get { return axis == 0 ? x : axis == 1 ? y : z; } }

		public void Normalize(){
			// Here a vector shorter than Unity's small epsilon is still scaled to length 1,
			// whereas Unity sets it to zero.
			if(magnitude > 0) this = this / magnitude;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d){ return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d){ return new Vector3(a.x / d, a.y / d, a.z / d); }

		/// <summary>
		/// This stub drops trailing zeros, printing (1, 2.5, 0), unlike Unity, which prints a fixed
		/// number of decimals.
		/// </summary>
		public override string ToString(){
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	// Rotations are kept, not applied.
	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z){
			return new Quaternion { eulerAngles = new Vector3(x, y, z) };
		}
	}

	public static class Mathf {
		public const float Rad2Deg = 57.29578f;

		public static float Clamp(float value, float min, float max){ return value < min ? min : value > max ? max : value; }
		public static float Lerp(float a, float b, float t){ return a + (b - a) * Clamp(t, 0, 1); }
		public static float Min(float a, float b){ return a < b ? a : b; }
		public static float Abs(float f){ return System.Math.Abs(f); }
		public static float Sqrt(float f){ return (float)System.Math.Sqrt(f); }
		public static float Sin(float f){ return (float)System.Math.Sin(f); }
		public static float Cos(float f){ return (float)System.Math.Cos(f); }
		public static float Atan2(float y, float x){ return (float)System.Math.Atan2(y, x); }
		public static int RoundToInt(float f){ return (int)System.Math.Round(f); }
	}

	public static class Random {
		private static readonly System.Random random = new System.Random();

		// An int range leaves out its upper end.
		public static int Range(int min, int max){
			return random.Next(min, max);
		}
	}
}
