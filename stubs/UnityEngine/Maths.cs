// A stand-in for the Unity engine: vectors, rays and the few maths helpers the scripts call.
using System;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1E-05f ? this / magnitude : new Vector3(0, 0, 0);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		/// <summary>Moves current toward target by at most maxDistanceDelta, never past it.</summary>
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 toTarget = target - current;
			float fltDistance = toTarget.magnitude;
			return fltDistance <= maxDistanceDelta ? target : current + toTarget / fltDistance * maxDistanceDelta;
		}

		public static Vector3 Reflect(Vector3 inDirection, Vector3 inNormal)
		{
			float fltDot = inDirection.x * inNormal.x + inDirection.y * inNormal.y + inDirection.z * inNormal.z;
			return inDirection - inNormal * (2 * fltDot);
		}
	}

	public static class Mathf
	{
		public const float PI = MathF.PI;

		public static float Sin(float f) => MathF.Sin(f);

		public static float Cos(float f) => MathF.Cos(f);

		public static float Abs(float f) => MathF.Abs(f);
	}

	public static class Random
	{
		private static readonly System.Random rnd = new System.Random();

		/// <summary>A pseudo-random int from min up to max - 1.</summary>
		public static int Range(int min, int max) => rnd.Next(min, max);
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		/// <summary>
		/// Hits the nearest active object with a Collider ahead of the ray (smallest z not behind its
		/// origin) whose box, centred on its position and localScale.x by localScale.y, holds the
		/// ray's x and y.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			GameObject objHit = GameObject.scene
				.Where(o => o.activeSelf && o.GetComponent<Collider>() != null && o.transform.position.z >= ray.origin.z)
				.Where(o => Math.Abs(ray.origin.x - o.transform.position.x) <= o.transform.localScale.x / 2
					&& Math.Abs(ray.origin.y - o.transform.position.y) <= o.transform.localScale.y / 2)
				.OrderBy(o => o.transform.position.z)
				.FirstOrDefault();
			hitInfo = new RaycastHit { transform = objHit?.transform };
			return objHit != null;
		}
	}

	public static class Debug
	{
		public static void DrawRay(Vector3 start, Vector3 dir) { }
	}
}
