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
	//Counts the levels started and left: an ending whose level has been left does nothing more
	private static int levelVisit;

	public static void StartTrackingGame()
	{
		numActions = 0;
		levelVisit++;
		startTime = Time.time;
		lastActionTime = Time.realtimeSinceStartup;
		levelEnded = false;
	}

	public static void SetGameIsActive(bool active)
	{
		if(!active)
			levelVisit++;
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
		CameraScript.instance.StartCoroutine(InternalWinLevel(numActions, Mathf.FloorToInt(GetTimePassed()), levelVisit));
	}

	public static void LoseLevel(string reason, Vector2 position)
	{
		if(!EndLevel())
			return;
		CameraScript.instance.StartCoroutine(InternalLoseLevel(reason, position, levelVisit));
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
	private static IEnumerator InternalWinLevel(int actions, int seconds, int visit)
	{
		yield return new WaitForFixedUpdate();
		LevelConstructor.StopAllLevelObjects();
		SoundManager.PlayDumbSound(SoundManager.victoryClip);

		if(LevelEditorUI.IsInLevelEditor() && LevelEditorUI.IsPlaytesting())
		{
			LevelEditorUI.CertifyTrophies(actions, seconds);
			yield return new WaitForSeconds(MENU_DELAY);
			if(visit == levelVisit)
				LevelEditorUI.StopPlaytesting();
		}
		else
		{
			Vector2 levelIndex = LevelConstructor.GetLevelIndex();
			LevelSelectorUI.UpdateLevelRecords((int)levelIndex.x, (int)levelIndex.y, actions, seconds);
			yield return new WaitForSeconds(MENU_DELAY);
			if(visit == levelVisit)
				GameMenuUI.EnterGameMenu();
		}
	}

	private static IEnumerator InternalLoseLevel(string reason, Vector2 position, int visit)
	{
		yield return new WaitForFixedUpdate();
		LevelConstructor.StopAllLevelObjects();
		SoundManager.PlayDumbSound(SoundManager.loseClip);
		CameraScript.FocusOnPosition(position);
		ToastUI.AddToast(reason, "lose", LOSE_TOAST_SECONDS, ToastUI.ToastPosition.Bottom, ToastUI.ToastImpact.Normal);

		yield return new WaitForSeconds(RESTART_DELAY);
		if(visit != levelVisit)
			yield break;
		CameraScript.ResetCamera();
		LevelConstructor.RestartLevel();
	}
}
