// Stand-in for the Unity engine's vectors, rotations, colours and rays, doing the real math.
// Written from the game's calls, not Unity's code.
namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 down
		{
			get { return new Vector3(0, -1, 0); }
		}

		public float this[int index]
		{
			// Any index other than 0 or 1 gives z in this stub, unlike Unity, which throws for an
			// index outside 0..2.
			get { return index == 0 ? x : index == 1 ? y : z; }
		}

		public float sqrMagnitude
		{
			get { return x * x + y * y + z * z; }
		}

		public float magnitude
		{
			get { return (float)System.Math.Sqrt(sqrMagnitude); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Vector4
	{
		public float x, y, z, w;

		public Vector4(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Vector4 operator *(Vector4 a, float d)
		{
			return new Vector4(a.x * d, a.y * d, a.z * d, a.w * d);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity
		{
			get { return new Quaternion(0, 0, 0, 1); }
		}

		//Rotation b, then a
		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		//Degrees about z, then x, then y
		public static Quaternion Euler(float x, float y, float z)
		{
			return Axis(new Vector3(0, 1, 0), y) * Axis(new Vector3(1, 0, 0), x) * Axis(new Vector3(0, 0, 1), z);
		}

		static Quaternion Axis(Vector3 axis, float degrees)
		{
			double half = degrees * System.Math.PI / 360;
			Vector3 v = axis * (float)System.Math.Sin(half);
			return new Quaternion(v.x, v.y, v.z, (float)System.Math.Cos(half));
		}

		//Along the shorter arc from a to b, t clamped to 0..1
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = System.Math.Clamp(t, 0, 1);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			float sign = dot < 0 ? -1 : 1;
			double angle = System.Math.Acos(System.Math.Min(dot * sign, 1));
			double sin = System.Math.Sin(angle);
			float wa = sin < 1e-6 ? 1 - t : (float)(System.Math.Sin((1 - t) * angle) / sin);
			float wb = (sin < 1e-6 ? t : (float)(System.Math.Sin(t * angle) / sin)) * sign;
			return new Quaternion(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public static Color red
		{
			get { return new Color { r = 1, a = 1 }; }
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			// A zero direction divides by zero here and leaves NaN in every component, unlike
			// Unity, which normalizes a near-zero direction to the zero vector.
			this.direction = direction * (1 / direction.magnitude);
		}
	}
}
