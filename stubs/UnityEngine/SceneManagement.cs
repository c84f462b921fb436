// Stand-in for the engine's scene events (UnityEngine.SceneManagement) and for the namespace
// UnityEngine.Analytics that two scripts import without using. The host raises sceneLoaded once
// the scene is built (SceneManager.RaiseSceneLoaded, stand-in only).
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public static class SceneManager
	{
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		// Raises sceneLoaded for "MainScene"; each handler's exception is printed.
		public static void RaiseSceneLoaded()
		{
			if (sceneLoaded == null)
			{
				return;
			}
			Scene scene = new Scene { name = "MainScene" };
			foreach (Delegate handler in sceneLoaded.GetInvocationList())
			{
				try
				{
					((UnityAction<Scene, LoadSceneMode>)handler)(scene, LoadSceneMode.Single);
				}
				catch (Exception e)
				{
					Engine.Report(e);
				}
			}
		}
	}
}

namespace UnityEngine.Analytics
{
	// Only here so that "using UnityEngine.Analytics;" compiles.
	public static class Analytics
	{
	}
}
