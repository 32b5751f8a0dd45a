/*
 * Gives a hint by comparing the player's recorded moves with the level's solution order, undoing
 * every move after the first mismatch, then playing up to movesNumberPerHint moves of the
 * solution. OnHintButtonClicked works out both counts, and HintCoroutine plays them with delays
 * while player input is disabled. Init must run before the first click, because the undo,
 * navigation and GUI references are only set there.
 */
using Unravel;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HintsController : MonoBehaviour {
	[SerializeField] private int movesNumberPerHint = 3;
	[SerializeField] private GameDirector gameDirector;

	[SerializeField] private float undoTime;
	[SerializeField] private float delaybetweenUndoAndMoves;
	[SerializeField] private float moveTime;

	private UndoController undoController;
	private PlayerNavigation playerNavigation;
	private GameplayGuiController gameplayGuiController;

	public void Init(UndoController undoController, PlayerNavigation playerNavigation, GameplayGuiController gameplayGuiController) {
		this.undoController = undoController;
		this.playerNavigation = playerNavigation;
		this.gameplayGuiController = gameplayGuiController;
	}

	public void OnHintButtonClicked(Level level) {
		var playerMoves = undoController.GetMoves();
		var solution = LevelUtilities.GetSolutionOrder(level.Visual);

		var playerRightMoves = GetPlayerRightMoves(playerMoves, solution);
		// The matching prefix length is also the solution index where the hint resumes. Example: 5
		// player moves with the first 2 correct give index 2 and 3 moves to undo.
		var indexOfLastCorrectMove = playerRightMoves.Count;
		var movesToUndo = playerMoves.Count - indexOfLastCorrectMove;

		var allSolutionMoves = LevelUtilities.GetSolutionMoves(solution);
		// Clamping keeps the range inside the solution. Example: 4 solution moves, 2 correct and 3
		// per hint give lastMoveIndex 4, so only 2 moves are shown.
		int lastMoveIndex = Mathf.Clamp(indexOfLastCorrectMove + movesNumberPerHint, 0, allSolutionMoves.Count);
		int hintMovesCount = lastMoveIndex - indexOfLastCorrectMove;

		List<PlayerMove> movesForHint = allSolutionMoves.GetRange(indexOfLastCorrectMove, hintMovesCount);

		Singleton<CAHelper>.Instance.TryReportOneTimeEvent(SelbeDor.Onboarding.FirstTimes.HintUsed.LogEvent, "Onboarding.FirstTimes.HintUsed");
		StartCoroutine(HintCoroutine(movesToUndo, movesForHint));
	}

	private IEnumerator HintCoroutine(int movesToUndo, List<PlayerMove> movesForHint) {
		gameplayGuiController.OnHintAnimationStart();
		playerNavigation.InputEnable = false;

		for(int i = 0; i < movesToUndo; ++i) {
			undoController.Undo();
			// Undo steps wait in scaled time, while the later waits use unscaled time.
			yield return new WaitForSeconds(undoTime);
		}

		if (movesToUndo > 0) {
			yield return CommonMethods.WaitForUnscaledSeconds(delaybetweenUndoAndMoves);
		}

		// The director is told that the hint animation ended after the undo phase and before the
		// forward moves start.
		gameDirector.OnHintAnimationEnd();

		foreach(var move in movesForHint) {
			playerNavigation.PerformMove(move.MoveDirection);
			yield return CommonMethods.WaitForUnscaledSeconds(moveTime);
		}
		// On TV platforms input stays disabled after the hint has played.
		if (!PlatformRecognition.IsTV) {
			playerNavigation.InputEnable = true;
		}
	}

	private List<PlayerMove> GetPlayerRightMoves(List<PlayerMove> playerMoves, List<VisualField> solution) {
		List<PlayerMove> rightMoves = new List<PlayerMove>();
		// Move i is checked against solution[i + 1], so solution[0] is never matched by a move.
		// The loop stops at the first mismatch or when the player's moves run out.
		for(int i = 0; playerMoves.Count > i && playerMoves[i].To == solution[i + 1]; ++i) {
			rightMoves.Add(playerMoves[i]);
		}
		return rightMoves;
	}
}
