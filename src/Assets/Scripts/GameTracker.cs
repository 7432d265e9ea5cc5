using UnityEngine;
using System.Collections;

//Keeps count of the level being played (actions, time) and ends it: won or lost, once per level.
public static class GameTracker
{
	private const float MENU_DELAY = 1.5f;
	private const float RESTART_DELAY = 2f;
	private const float LOSE_TOAST_SECONDS = 3f;

	private static bool gameIsActive;
	private static bool levelEnded = true;
	private static int numActions;
	private static float startTime;
	private static float endTime;
	private static float lastActionTime;

	public static void StartTrackingGame()
	{
		numActions = 0;
		startTime = Time.time;
		lastActionTime = Time.realtimeSinceStartup;
		levelEnded = false;
	}

	public static void SetGameIsActive(bool active)
	{
		gameIsActive = active;
	}

	public static bool GetGameIsActive()
	{
		return gameIsActive;
	}

	public static void IncrementAction()
	{
		if(!gameIsActive)
			return;
		numActions++;
		lastActionTime = Time.realtimeSinceStartup;
	}

	public static int GetNumActionsTaken()
	{
		return numActions;
	}

	//Seconds since the level started, held still once it has ended
	public static float GetTimePassed()
	{
		return (levelEnded ? endTime : Time.time) - startTime;
	}

	//In Time.realtimeSinceStartup
	public static float GetLastActionTime()
	{
		return lastActionTime;
	}

	public static void WinLevel()
	{
		if(!EndLevel())
			return;
		CameraScript.instance.StartCoroutine(InternalWinLevel(numActions, Mathf.FloorToInt(GetTimePassed())));
	}

	public static void LoseLevel(string reason, Vector2 position)
	{
		if(!EndLevel())
			return;
		CameraScript.instance.StartCoroutine(InternalLoseLevel(reason, position));
	}

	//Only a level being played ends, and only once
	private static bool EndLevel()
	{
		if(!gameIsActive || levelEnded)
			return false;
		gameIsActive = false;
		levelEnded = true;
		endTime = Time.time;
		return true;
	}

	//Called from inside a charger's or predator's physics step: the work waits until that step is over
	private static IEnumerator InternalWinLevel(int actions, int seconds)
	{
		yield return new WaitForFixedUpdate();
		LevelConstructor.StopAllLevelObjects();
		SoundManager.PlayDumbSound(SoundManager.victoryClip);

		if(LevelEditorUI.IsInLevelEditor() && LevelEditorUI.IsPlaytesting())
		{
			LevelEditorUI.CertifyTrophies(actions, seconds);
			yield return new WaitForSeconds(MENU_DELAY);
			LevelEditorUI.StopPlaytesting();
		}
		else
		{
			Vector2 levelIndex = LevelConstructor.GetLevelIndex();
			LevelSelectorUI.UpdateLevelRecords((int)levelIndex.x, (int)levelIndex.y, actions, seconds);
			yield return new WaitForSeconds(MENU_DELAY);
			GameMenuUI.EnterGameMenu();
		}
	}

	private static IEnumerator InternalLoseLevel(string reason, Vector2 position)
	{
		yield return new WaitForFixedUpdate();
		LevelConstructor.StopAllLevelObjects();
		SoundManager.PlayDumbSound(SoundManager.loseClip);
		CameraScript.FocusOnPosition(position);
		ToastUI.AddToast(reason, "lose", LOSE_TOAST_SECONDS, ToastUI.ToastPosition.Bottom, ToastUI.ToastImpact.Normal);

		yield return new WaitForSeconds(RESTART_DELAY);
		CameraScript.ResetCamera();
		LevelConstructor.RestartLevel();
	}
}
