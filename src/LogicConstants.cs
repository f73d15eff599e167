/*
 * Stage limits used by GameManager. Stages after kFreeStage need the "stageunlock" purchase.
 */
using UnityEngine;

public class LogicConstants{

	public static int kMaxStage = 100;
	public static int kNumStageInPage = 25;

	public static int kFreeStage = 25;
}
