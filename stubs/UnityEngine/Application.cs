// Stand-in for the Unity engine: Application, Time, Screen and Debug. RunFrame, SendPause and Quit
// are the host's side: the program that plays the engine's part calls them.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		private static string _persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Flipper");

		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(_persistentDataPath);
				return _persistentDataPath;
			}
			set { _persistentDataPath = value; }
		}

		/// <summary>
		/// One frame of dt seconds: Start, Update, coroutines, then the destruction asked for.
		/// </summary>
		public static void RunFrame(float dt) { PlayerLoop.RunFrame(dt); }

		public static void SendPause(bool paused) { PlayerLoop.SendToAll("OnApplicationPause", paused); }

		public static void Quit() { PlayerLoop.Quit(); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
		public static float dpi = 440f;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}
}
