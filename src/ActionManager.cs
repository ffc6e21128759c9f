using UnityEngine;

/// <summary>
/// Pauses, resumes or stops the running moves (iTween's tweens) of a scene root and all under it.
/// </summary>
public static class ActionManager {

	public static void PauseAllInScene(GameObject sceneRoot)
	{
		iTween.Pause (sceneRoot, true);
	}

	public static void ResumeAllInScene(GameObject sceneRoot)
	{
		iTween.Resume (sceneRoot, true);
	}

	public static void StopAllInScene(GameObject sceneRoot)
	{
		iTween.Stop (sceneRoot, true);
	}
}
