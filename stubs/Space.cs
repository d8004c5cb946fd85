// Stand-in for Unity's space types: Vector3, Quaternion (kept as euler angles), Color, Mathf and
// Transform. Not Unity: a world position is the parent's position plus the local position (the
// parents' rotation and scale are not applied); euler angles read back in [0, 360) as Unity's do.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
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

		public static Vector3 up
		{
			get { return new Vector3(0, 1, 0); }
		}

		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		public Vector3 normalized
		{
			get
			{
				float m = magnitude;
				return m > 1e-5f ? this / m : new Vector3(0, 0, 0);
			}
		}

		public void Normalize()
		{
			this = normalized;
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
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

		public static Vector3 operator /(Vector3 a, float d)
		{
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;

		internal Quaternion(Vector3 euler)
		{
			eulerAngles = euler;
		}
	}

	/// <summary>
	/// Unity's Color also has an alpha field a, which its three-argument constructor sets to 1;
	/// this stub has only r, g and b.
	/// </summary>
	public struct Color
	{
		public float r;
		public float g;
		public float b;

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;

		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		public static float Atan(float f)
		{
			return (float)Math.Atan(f);
		}

		public static float Sin(float f)
		{
			return (float)Math.Sin(f);
		}

		public static float Cos(float f)
		{
			return (float)Math.Cos(f);
		}
	}

	public class Transform : Component
	{
		private Transform m_parent;
		private readonly List<Transform> m_children = new List<Transform>();
		private Vector3 m_position;
		private Vector3 m_euler;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 localPosition
		{
			get { return m_position; }
			set { m_position = value; }
		}

		public Vector3 position
		{
			get { return m_parent == null ? m_position : m_parent.position + m_position; }
			set { m_position = m_parent == null ? value : value - m_parent.position; }
		}

		public Vector3 localEulerAngles
		{
			get { return Wrap(m_euler); }
			set { m_euler = value; }
		}

		public Vector3 eulerAngles
		{
			get { return m_parent == null ? Wrap(m_euler) : Wrap(m_parent.eulerAngles + m_euler); }
			set { m_euler = m_parent == null ? value : value - m_parent.eulerAngles; }
		}

		public Quaternion localRotation
		{
			get { return new Quaternion(localEulerAngles); }
			set { localEulerAngles = value.eulerAngles; }
		}

		public Quaternion rotation
		{
			get { return new Quaternion(eulerAngles); }
			set { eulerAngles = value.eulerAngles; }
		}

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				Vector3 p = position;
				Vector3 e = eulerAngles;
				SetParent(value);
				position = p;
				eulerAngles = e;
			}
		}

		internal void SetParent(Transform value)
		{
			bool was = gameObject.activeInHierarchy;
			if (m_parent != null)
				m_parent.m_children.Remove(this);
			m_parent = value;
			if (value != null)
				value.m_children.Add(this);
			if (!was && gameObject.activeInHierarchy)
				Engine.Activate(gameObject);
		}

		internal List<Transform> children
		{
			get { return m_children; }
		}

		public Transform root
		{
			get { return m_parent == null ? this : m_parent.root; }
		}

		public Transform GetChild(int index)
		{
			return m_children[index];
		}

		/// <summary>
		/// Matches only a direct child, by exact name. Unity's FindChild, like Transform.Find, also
		/// takes a slash-separated path such as "a/b".
		/// </summary>
		public Transform FindChild(string name)
		{
			foreach (Transform t in m_children)
				if (t.name == name)
					return t;
			return null;
		}

		/// <summary>
		/// Turns the position about the axis through point (Rodrigues' formula) and the euler
		/// angles by angle along the axis.
		/// </summary>
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Vector3 k = axis.normalized;
			Vector3 v = position - point;
			float a = angle * Mathf.PI / 180f;
			float c = Mathf.Cos(a);
			float s = Mathf.Sin(a);
			Vector3 cross = new Vector3(k.y * v.z - k.z * v.y, k.z * v.x - k.x * v.z, k.x * v.y - k.y * v.x);
			float dot = k.x * v.x + k.y * v.y + k.z * v.z;
			position = point + v * c + cross * s + k * (dot * (1 - c));
			// Adding k * angle to the euler angles equals a real turn only when the axis lies
			// along one world axis. Unity composes the rotation as a quaternion instead.
			eulerAngles = eulerAngles + k * angle;
		}

		private static Vector3 Wrap(Vector3 e)
		{
			return new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z));
		}

		private static float Wrap(float a)
		{
			a %= 360f;
			if (a < 0)
				a += 360f;
			return a >= 360f ? 0 : a;
		}
	}
}
