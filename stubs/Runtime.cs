// Stand-in for Unity's runtime services: Application, Time, Input, Debug, PlayerPrefs, Screen,
// SystemInfo, Random, LayerMask, Physics and Resources. Not Unity: the scene loads, frames and
// keys come from Engine; Physics knows one flat road surface at y = 0 on the layer "road";
// Resources serves the host's prefabs and the files under Resources/ beside the program.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		WindowsEditor = 7,
		Android = 11
	}

	public enum KeyCode
	{
		A = 97,
		Escape = 27,
		Home = 278,
		Menu = 319
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		public static RuntimePlatform platform
		{
			get { return Engine.platform; }
		}

		public static string persistentDataPath
		{
			get { return Engine.persistentDataPath; }
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			Engine.pendingLevel = name;
		}

		public static void Quit()
		{
			Engine.quit = true;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		public static Vector3 acceleration
		{
			get { return Engine.acceleration; }
		}

		public static Vector3 mousePosition
		{
			get { return Engine.mousePosition; }
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.down.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return Engine.up.Contains(key);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine(message);
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}
	}

	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static void DeleteAll()
		{
			ints.Clear();
		}

		public static int GetInt(string key, int defaultValue)
		{
			int v;
			return ints.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class SystemInfo
	{
		public static string deviceModel
		{
			get { return "stand-in device"; }
		}
	}

	public static class Random
	{
		private static System.Random m_random = new System.Random();

		public static int seed
		{
			set { m_random = new System.Random(value); }
		}

		/// <summary>max is excluded; min when max is not above it.</summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : m_random.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (float)m_random.NextDouble() * (max - min);
		}
	}

	public static class LayerMask
	{
		internal static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

		/// <summary>Each new name takes the next free user layer, from 8.</summary>
		public static int NameToLayer(string layerName)
		{
			int layer;
			if (!layers.TryGetValue(layerName, out layer))
				layers[layerName] = layer = 8 + layers.Count;
			return layer;
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string n in layerNames)
				mask |= 1 << NameToLayer(n);
			return mask;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Transform transform;
	}

	public static class Physics
	{
		internal static GameObject road;

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(origin, direction, out hitInfo, float.PositiveInfinity, -1);
		}

		/// <summary>Only the flat road at y = 0 can be hit, by a ray going down from above it.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			int layer = LayerMask.NameToLayer("road");
			Vector3 d = direction.normalized;
			if (origin.y <= 0 || d.y >= 0 || (layerMask & (1 << layer)) == 0)
				return false;
			float distance = origin.y / -d.y;
			if (distance > maxDistance)
				return false;
			if (road == null)
				road = new GameObject("road", true) { layer = layer };
			hitInfo.point = origin + d * distance;
			hitInfo.distance = distance;
			hitInfo.transform = road.transform;
			return true;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>
		/// The prefab the host registered under path; else Resources/path.xml or .txt as a
		/// TextAsset, or Resources/path.wav as an AudioClip; else null.
		/// </summary>
		public static Object Load(string path)
		{
			GameObject prefab = Engine.Prefab(path);
			if (prefab != null)
				return prefab;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			foreach (string ext in new[] { ".xml", ".txt" })
				if (File.Exists(file + ext))
					return new TextAsset { name = name, text = File.ReadAllText(file + ext) };
			if (File.Exists(file + ".wav"))
				return new AudioClip { name = name };
			return null;
		}
	}
}
