/*
 * Runs three mission slots: it picks a mission type for each slot, builds and displays it, and on
 * completion pays coins, animates the slot out and fills it again. Types are numbered 0 to 33 in
 * one order shared by createMission, the canUse table built in loadMissions and the saved keys.
 * Choice goes through the tutorial list, then a scripted start and missionOrderFirst, then scored
 * or random picks. Those picks are gated by missionAllowed, missionLevels against
 * alowMissionLevel, and lastGenerated. init must run first; after a run, checkAllMissions marks
 * finished slots and update animates them one at a time, once per frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// A plain class with no Unity lifecycle of its own, so its owner must assign stats and the UI
	/// references and then drive init, update and the other calls.
	/// </summary>
	public class MissionManager
	{
		/// <summary>
		/// Slot UI and state, parallel to mission by index; the array starts with null entries, so
		/// all three holders must be assigned before init, since most methods read missionHolder[i]
		/// without a null check.
		/// </summary>
		public MissionManager.MissionHolder[] missionHolder = new MissionManager.MissionHolder[3];

		/// <summary>
		/// Rightward slide speed in units per second for a finished slot in update; at this speed a
		/// slot starting near x 0 passes the 700 threshold in about 0.4 s.
		/// </summary>
		public const float missionMoveSpeed = 1800f;

		/// <summary>
		/// Target position and new parent for the coins that update launches from a finished slot's
		/// coin sprite.
		/// </summary>
		public Transform icoCoins;

		/// <summary>
		/// Shown while a finished slot's icon plays its 1.5 s stage, and hidden by update when
		/// waitTime runs out.
		/// </summary>
		public Transform pauseScreen;

		/// <summary>
		/// Active mission per slot; null means the slot is empty, hidden during a first run, or
		/// showing NO MORE MISSIONS.
		/// </summary>
		public Mission[] mission = new Mission[3];

		/// <summary>
		/// Number of mission types; type numbers 0 to 33 are the cases of createMission and the
		/// positions in notCompleteAllMissions, missionAllowed, missionLevels and lastGenerated.
		/// </summary>
		private const int missionCount = 34;

		/// <summary>
		/// Set false by createMission while a type sits on a slot, so scored and fallback picks do
		/// not offer it twice; set back to true when the slot is released.
		/// </summary>
		public bool[] missionAllowed = new bool[missionCount];

		/// <summary>
		/// Candidate type numbers from updateMissionIndex; only the first missionForUse entries are
		/// valid, and 34 places are enough because each pass adds a type at most once.
		/// </summary>
		private int[] missionIndexs = new int[missionCount];

		/// <summary>
		/// Count of valid candidates in missionIndexs; zero after updateMissionIndex means no type
		/// could be offered.
		/// </summary>
		private int missionForUse;

		/// <summary>
		/// Per-type level: the fallback pass offers a type only while its level is at most
		/// alowMissionLevel, and int.MaxValue marks a type whose canUse fails even for the largest
		/// inputs.
		/// </summary>
		public int[] missionLevels = new int[missionCount];

		public const int allowStep = 3;

		public const int missionLimit = 15;

		/// <summary>
		/// Scored choice in updateMissionIndex can be enabled for a type only once missionGenerated
		/// is above this count.
		/// </summary>
		public const int firstGenDynamic = 30;

		/// <summary>
		/// Each type's static canUse, stored at its type number by loadMissions; selection invokes
		/// these, so newMission and updateMissionIndex must not run before loadMissions has filled
		/// the table.
		/// </summary>
		private MissionManager.CanUse[] notCompleteAllMissions = new MissionManager.CanUse[missionCount];

		/// <summary>
		/// The missionGenerated value at the time each type was last put on a slot, or -7 when
		/// unset or reset; a scored pick needs a gap of more than 15 since then.
		/// </summary>
		public int[] lastGenerated = new int[missionCount];

		/// <summary>
		/// Supplies finishedMissions and allColoretPixels for every canUse call, and holds coins,
		/// the coin multiplier, menus and audio.
		/// </summary>
		public StatsManager stats;

		/// <summary>
		/// Seconds left in a pause inside update; while it stays positive, update returns without
		/// touching the slots.
		/// </summary>
		private float waitTime;

		/// <summary>
		/// True from a finished slot's coin burst until that slot has slid out; it tells update
		/// that the icon stage is done and the slide stage comes next.
		/// </summary>
		private bool startUpdate;

		/// <summary>
		/// Types of missions finished in checkAllMissions, waiting to be allowed again by
		/// refreshMissions or by the idle end of update.
		/// </summary>
		private Stack<int> completedMisiionIndex = new Stack<int>();

		/// <summary>
		/// Count of regular missions generated; it also serves as the read position in
		/// missionOrderFirst and as the clock that lastGenerated is stamped with.
		/// </summary>
		public int missionGenerated;

		public Transform tutorialMissionHint;

		/// <summary>
		/// Next read position in missionOrderTutorial; once a regular mission is made it becomes
		/// the tutorial length plus 100, so the tutorial branch and the checks for equality with
		/// the length stop matching.
		/// </summary>
		public int tutorialMissionGenerated;

		public tk2dTextMesh tutorialProgress;

		public tk2dTextMesh tutorialHintLabelText;

		/// <summary>
		/// Set true at the start of each update call, and false only when no slot is animating.
		/// </summary>
		public bool startMissionUpdating;

		/// <summary>
		/// Slot looked at by the last checkInGame call; it moves round 0, 1, 2.
		/// </summary>
		public int missionIndexToCheck;

		/// <summary>
		/// Set by checkInGame: false when the slot reported is the same one reported last time.
		/// </summary>
		public bool playSound;

		/// <summary>
		/// Set true by the first update call that finds no slot animating.
		/// </summary>
		public bool missionUpdated;

		/// <summary>
		/// Coins launched by update; clearFlayCoins pops them all and stops those still targeting.
		/// </summary>
		public Stack<CrashScript> coinInScene = new Stack<CrashScript>();

		/// <summary>
		/// Highest level the fallback pass offers; it is raised when a pass finds nothing, and it
		/// places released types into a band of three levels.
		/// </summary>
		public int alowMissionLevel = 1;

		/// <summary>
		/// Slot last reported by checkInGame, or -1 until one has been reported; unSee uses it.
		/// </summary>
		public int lastShowed = -1;

		/// <summary>
		/// Type numbers dealt in order while tutorialMissionGenerated is below its seven entries;
		/// entries whose canUse fails at that point are passed over.
		/// </summary>
		public static int[] missionOrderTutorial = new int[]
		{
			0,   // mpix
			10,  // coins
			12,  // white
			11,  // m
			4,   // MM
			19,  // objects
			33   // rev
		};

		/// <summary>
		/// Type numbers for the first regular missions, read at position missionGenerated; while
		/// that position lies within these 22 entries, the ordered pick overrides the random
		/// candidate.
		/// </summary>
		public static int[] missionOrderFirst = new int[]
		{
			1,  // m
			7,  // white
			5,  // objects
			3,  // coins 2 k
			21, // small shapes
			8,  // metry bez klruhov
			18, // mm all
			22, // different shapes
			9,
			16, // size
			23, // hat
			24, // m bez min
			14,
			6,  // px all
			15, // die between
			27, // metre s velkostou
			28, // presne za sebou
			12, // whites all
			0,  // 1 mpix
			31, // shots
			17, // x shapes in one fall
			2   // dead in fall
		};

		/// <summary>
		/// Maps each position of the maxScore array in updateMissionIndex to its type number, for
		/// example position 0 (BuyShapeMission) to 21 and position 12 (ShootMissions) to 31, so its
		/// order must match that array.
		/// </summary>
		public static int[] recomputeIndexses = {21,3,1,5,18,4,7,23,22,16,32,30,31};

		/// <summary>
		/// Signature of each type's static canUse, taking the finished mission count and the
		/// coloured pixel count; calling it with int.MaxValue for both asks whether a type could
		/// ever be used.
		/// </summary>
		public delegate bool CanUse(int missions, int pixels);

		/// <summary>
		/// Every array is sized by its field initializer; the real setup happens in init.
		/// </summary>
		public MissionManager()
		{
		}

		/// <summary>
		/// Returns the smallest nextDifficult among the types whose canUse accepts the given
		/// counts; ReviveMission takes no part. For example, if only FallMeters with 2 and
		/// ShootMissions with 5 accept, the result is 2.
		/// </summary>
		public int getMinDifficulty(int mission, int pxl)
		{
			// Starts at int.MaxValue, which is also the result when no type accepts, so getScore
			// then receives int.MaxValue.
			int od = int.MaxValue;
			int nextDiff = 0;
			if (PaintedPixelsMission.canUse(mission, pxl))
			{
				nextDiff = PaintedPixelsMission.nextDifficult;
				if (nextDiff < od)
				{
					od = nextDiff;
				}
			}
			if (FallMeters.canUse(mission, pxl))
			{
				nextDiff = FallMeters.nextDifficult;
				if (nextDiff < od)
				{
					od = nextDiff;
				}
			}
			if (DieMission.canUse(mission, pxl))
			{
				nextDiff = DieMission.nextDifficult;
				if (nextDiff < od)
				{
					od = nextDiff;
				}
			}
			if (CoinsCollectMission.canUse(mission, pxl))
			{
				nextDiff = CoinsCollectMission.nextDifficult;
				if (nextDiff < od)
				{
					od = nextDiff;
				}
			}
			if (MegaPixelMission.canUse(mission, pxl))
			{
				nextDiff = MegaPixelMission.nextDifficult;
				if (nextDiff < od)
				{
					od = nextDiff;
				}
			}
			if (PaintedObjectMission.canUse(mission, pxl))
			{
				nextDiff = PaintedObjectMission.nextDifficult;
				if (nextDiff < od)
				{
					od = nextDiff;
				}
			}
			if (PaintedPixelsAllMission.canUse(mission, pxl))
			{
				nextDiff = PaintedPixelsAllMission.nextDifficult;
				if (nextDiff < od)
				{
					od = nextDiff;
				}
			}
			if (WhitePixelMission.canUse(mission, pxl))
			{
				nextDiff = WhitePixelMission.nextDifficult;
				if (nextDiff < od)
				{
					od = nextDiff;
				}
			}
			if (FallMetersWithouPainting.canUse(mission, pxl))
			{
				nextDiff = FallMetersWithouPainting.nextDifficult;
				if (nextDiff < od)
				{
					od = nextDiff;
				}
			}
			if (PaintObjectByCrashMission.canUse(mission, pxl))
			{
				nextDiff = PaintObjectByCrashMission.nextDifficult;
				if (nextDiff < od)
				{
					od = nextDiff;
				}
			}
			if (CoinsCollectAllMission.canUse(mission, pxl))
			{
				nextDiff = CoinsCollectAllMission.nextDifficult;
				if (nextDiff < od)
				{
					od = nextDiff;
				}
			}
			if (FallMetersAllMission.canUse(mission, pxl))
			{
				nextDiff = FallMetersAllMission.nextDifficult;
				if (nextDiff < od)
				{
					od = nextDiff;
				}
			}
			if (WhitePixelAllMission.canUse(mission, pxl))
			{
				nextDiff = WhitePixelAllMission.nextDifficult;
				if (nextDiff < od)
				{
					od = nextDiff;
				}
			}
			if (PaintShapeXAllMission.canUse(mission, pxl))
			{
				nextDiff = PaintShapeXAllMission.nextDifficult;
				if (nextDiff < od)
				{
					od = nextDiff;
				}
			}
			if (PaintShapeXbyCrashMission.canUse(mission, pxl))
			{
				nextDiff = PaintShapeXbyCrashMission.nextDifficult;
				if (nextDiff < od)
				{
					od = nextDiff;
				}
			}
			if (DieBetweenMission.canUse(mission, pxl))
			{
				nextDiff = DieBetweenMission.nextDifficult;
				if (nextDiff < od)
				{
					od = nextDiff;
				}
			}
			if (StartSizeMission.canUse(mission, pxl))
			{
				nextDiff = StartSizeMission.nextDifficult;
				if (nextDiff < od)
				{
					od = nextDiff;
				}
			}
			if (PaintShapeXinSingleFall.canUse(mission, pxl))
			{
				nextDiff = PaintShapeXinSingleFall.nextDifficult;
				if (nextDiff < od)
				{
					od = nextDiff;
				}
			}
			if (MegapixelAllMission.canUse(mission, pxl))
			{
				nextDiff = MegapixelAllMission.nextDifficult;
				if (nextDiff < od)
				{
					od = nextDiff;
				}
			}
			if (PaintAllObjectMission.canUse(mission, pxl))
			{
				nextDiff = PaintAllObjectMission.nextDifficult;
				if (nextDiff < od)
				{
					od = nextDiff;
				}
			}
			if (PaintedPixelsByCrashMission.canUse(mission, pxl))
			{
				nextDiff = PaintedPixelsByCrashMission.nextDifficult;
				if (nextDiff < od)
				{
					od = nextDiff;
				}
			}
			if (BuyShapeMission.canUse(mission, pxl))
			{
				nextDiff = BuyShapeMission.nextDifficult;
				if (nextDiff < od)
				{
					od = nextDiff;
				}
			}
			if (PaintDifferentShapes.canUse(mission, pxl))
			{
				nextDiff = PaintDifferentShapes.nextDifficult;
				if (nextDiff < od)
				{
					od = nextDiff;
				}
			}
			if (BuyHatMission.canUse(mission, pxl))
			{
				nextDiff = BuyHatMission.nextDifficult;
				if (nextDiff < od)
				{
					od = nextDiff;
				}
			}
			if (FallMetersWithoutCoinsMission.canUse(mission, pxl))
			{
				nextDiff = FallMetersWithoutCoinsMission.nextDifficult;
				if (nextDiff < od)
				{
					od = nextDiff;
				}
			}
			if (PaintShapeXbyCrashInSingleFall.canUse(mission, pxl))
			{
				nextDiff = PaintShapeXbyCrashInSingleFall.nextDifficult;
				if (nextDiff < od)
				{
					od = nextDiff;
				}
			}
			if (MegapixelBetweenMission.canUse(mission, pxl))
			{
				nextDiff = MegapixelBetweenMission.nextDifficult;
				if (nextDiff < od)
				{
					od = nextDiff;
				}
			}
			if (FallMetersSizeMission.canUse(mission, pxl))
			{
				nextDiff = FallMetersSizeMission.nextDifficult;
				if (nextDiff < od)
				{
					od = nextDiff;
				}
			}
			if (PaintShapeInRowMission.canUse(mission, pxl))
			{
				nextDiff = PaintShapeInRowMission.nextDifficult;
				if (nextDiff < od)
				{
					od = nextDiff;
				}
			}
			if (PaintShapeRightAfterMission.canUse(mission, pxl))
			{
				nextDiff = PaintShapeRightAfterMission.nextDifficult;
				if (nextDiff < od)
				{
					od = nextDiff;
				}
			}
			if (MegagemMission.canUse(mission, pxl))
			{
				nextDiff = MegagemMission.nextDifficult;
				if (nextDiff < od)
				{
					od = nextDiff;
				}
			}
			if (ShootMissions.canUse(mission, pxl))
			{
				nextDiff = ShootMissions.nextDifficult;
				if (nextDiff < od)
				{
					od = nextDiff;
				}
			}
			if(DestroyerCrashMission.canUse(mission, pxl))
			{
				nextDiff = DestroyerCrashMission.nextDifficult;
				if(nextDiff < od)
				{
					od = nextDiff;
				}
			}
			return od;
		}

		/// <summary>
		/// Fills missionIndexs with candidate types for slot pos. Slots 0 and 1 first try a scored
		/// pick; if that yields nothing, and for any other pos, a fallback pass takes each allowed
		/// type within alowMissionLevel whose canUse passes now. Changes to alowMissionLevel and
		/// missionLevels made here persist.
		/// </summary>
		private void updateMissionIndex(int pos)
		{
			// Candidates from an earlier call are discarded by resetting the count.
			this.missionForUse = 0;
			// One shared minimum difficulty, taken from the player's current counts, is passed to
			// every getScore call.
			int minDif = this.getMinDifficulty(this.stats.finishedMissions, this.stats.allColoretPixels);
			// One score per dynamic type, in recomputeIndexses order. Each flag is true only when
			// more than 30 missions were generated, the type is not on a slot, more than 15
			// generations have passed since it was last made, and its listed related types are
			// also free; for example, type 3 also needs type 10 free.
			int[] maxScore = new int[]
			{
				BuyShapeMission.getScore(this.stats, firstGenDynamic < this.missionGenerated && this.missionAllowed[21] && this.missionGenerated - this.lastGenerated[21] > 15 && this.missionAllowed[23], minDif),
				CoinsCollectMission.getScore(this.stats, firstGenDynamic < this.missionGenerated && this.missionAllowed[3] && this.missionGenerated - this.lastGenerated[3] > 15 && this.missionAllowed[10], minDif),
				FallMeters.getScore(this.stats, firstGenDynamic < this.missionGenerated && this.missionAllowed[1] && this.missionGenerated - this.lastGenerated[1] > 15 && this.missionAllowed[11], minDif),
				PaintedObjectMission.getScore(this.stats, firstGenDynamic < this.missionGenerated && this.missionAllowed[5] && this.missionGenerated - this.lastGenerated[5] > 15 && this.missionAllowed[0] && this.missionAllowed[6] && this.missionAllowed[19], minDif),
				MegapixelAllMission.getScore(this.stats, firstGenDynamic < this.missionGenerated && this.missionAllowed[18] && this.missionGenerated - this.lastGenerated[18] > 15 && this.missionAllowed[4] && this.missionAllowed[26], minDif),
				MegaPixelMission.getScore(this.stats, firstGenDynamic < this.missionGenerated && this.missionAllowed[4] && this.missionGenerated - this.lastGenerated[4] > 15 && this.missionAllowed[18] && this.missionAllowed[26], minDif),
				WhitePixelMission.getScore(this.stats, firstGenDynamic < this.missionGenerated && this.missionAllowed[7] && this.missionGenerated - this.lastGenerated[7] > 15 && this.missionAllowed[12], minDif),
				BuyHatMission.getScore(this.stats, firstGenDynamic < this.missionGenerated && this.missionAllowed[23] && this.missionGenerated - this.lastGenerated[23] > 15 && this.missionAllowed[21], minDif),
				PaintDifferentShapes.getScore(this.stats, firstGenDynamic < this.missionGenerated && this.missionAllowed[22] && this.missionGenerated - this.lastGenerated[22] > 15, minDif),
				StartSizeMission.getScore(this.stats, firstGenDynamic < this.missionGenerated && this.missionAllowed[16] && this.missionGenerated - this.lastGenerated[16] > 15, minDif),
				DestroyerCrashMission.getScore(this.stats, firstGenDynamic < this.missionGenerated && this.missionAllowed[32] && this.missionGenerated - this.lastGenerated[32] > 15, minDif),
				MegagemMission.getScore(this.stats, firstGenDynamic < this.missionGenerated && this.missionAllowed[30] && this.missionGenerated - this.lastGenerated[30] > 15, minDif),
				ShootMissions.getScore(this.stats, firstGenDynamic < this.missionGenerated && this.missionAllowed[31] && this.missionGenerated - this.lastGenerated[31] > 15, minDif)
			};
			// Starting at -1 means only scores of 0 or more can become best.
			int bestScore = -1;
			int bestIndex = -1;
			// The scored pick is tried only for slots 0 and 1; slot 2, and pos -1 from
			// loadMissions, go straight to the fallback.
			if (pos == 0 || pos == 1)
			{
				// A strict greater-than keeps the first of several equal top scores.
				for (int i = 0; i < maxScore.Length; i++)
				{
					if (maxScore[i] > bestScore)
					{
						bestScore = maxScore[i];
						bestIndex = i;
					}
				}
				// Integer Random.Range excludes 50, so the pick goes ahead with chance bestScore
				// in 50; for example, a best score of 20 gives 20 in 50, and a best of 50 or more
				// always passes.
				if (bestIndex >= 0 && UnityEngine.Random.Range(0, 50) < bestScore)
				{
					// A random slack of 0 to 49 admits every non-negative score within that slack
					// of the best. For example, with scores 10 and 40, a slack of 25 admits only
					// the 40, while a slack of 35 admits both.
					int add = UnityEngine.Random.Range(0, 50);
					for (int j = 0; j < maxScore.Length; j++)
					{
						if (maxScore[j] >= 0 && maxScore[j] + add >= bestScore)
						{
							this.missionIndexs[this.missionForUse] = recomputeIndexses[j];
							this.missionForUse++;
						}
					}
				}
				// A scored result skips the fallback.
				if (this.missionForUse > 0)
				{
					return;
				}
			}
			// The fallback makes up to 7 passes, raising alowMissionLevel by one after each pass
			// that finds nothing; setting i to 100 ends the loop as soon as a pass finds any
			// candidate.
			for (int i = 0; i < 7; i++)
			{
				for (int j = 0; j < this.missionAllowed.Length; j++)
				{
					// Types on a slot, or above the allowed level, are not considered.
					if (this.missionAllowed[j] && this.missionLevels[j] <= this.alowMissionLevel)
					{
						// Usable now, given the player's finished missions and coloured pixels.
						if (this.notCompleteAllMissions[j](this.stats.finishedMissions, this.stats.allColoretPixels))
						{
							this.missionIndexs[this.missionForUse] = j;
							this.missionForUse++;
						}
						else if (!this.notCompleteAllMissions[j](2147483647, 2147483647))
						{
							// A type that fails even for int.MaxValue inputs gets level
							// int.MaxValue, so it no longer passes the level check in later
							// passes.
							this.missionLevels[j] = 2147483647;
						}
					}
				}
				// For example, with alowMissionLevel 1 and nothing qualifying, the next pass runs
				// at level 2; after 7 empty passes the level is 8 and missionForUse stays 0.
				if (this.missionForUse == 0)
				{
					this.alowMissionLevel++;
				}
				else
				{
					i = 100;
				}
			}
		}

		/// <summary>
		/// Writes the slot states and per-type data to DataSaver under the keys that loadMissions
		/// reads back.
		/// </summary>
		public void saveMissions()
		{
			for (int i = 0; i < this.mission.Length; i++)
			{
				string key = "mission" + i;
				string missionKey = "missionType" + i;
				// getReward -1 marks a mission still in progress; only such slots keep their state
				// string and type.
				if (this.mission[i] != null && this.missionHolder[i].getReward == -1)
				{
					DataSaver.SetString(key, this.mission[i].save());
					DataSaver.SetInt(missionKey, this.missionHolder[i].missionIndex);
					DataSaver.SetInt(key + "coin", 0);
				}
				else
				{
					// Finished, skipped or empty slots get type -1, so loadMissions leaves them
					// empty.
					DataSaver.SetString(key, string.Empty);
					DataSaver.SetInt(missionKey, -1);
					// A pending reward is stored already multiplied, and loadMissions adds it back
					// as coins; for example, a reward of 40 with multiplier 2 stores 80.
					if (this.missionHolder[i].getReward > 0)
					{
						DataSaver.SetInt(key + "coin", this.missionHolder[i].getReward * this.stats.gainCoinMultiplier);
					}
				}
			}
			// Per-type levels and generation stamps are stored so that gating and spacing survive
			// a restart.
			for (int i = 0; i < this.missionLevels.Length; i++)
			{
				DataSaver.SetInt("missionLevel" + i.ToString(), this.missionLevels[i]);
			}
			for (int i = 0; i < missionCount; i++)
			{
				DataSaver.SetInt("missionTypeLastGenerated" + i.ToString(), this.lastGenerated[i]);
			}
			// Global counters: the allowed level, the regular generation count and the tutorial
			// position.
			DataSaver.SetInt("missionLevel", this.alowMissionLevel);
			DataSaver.SetInt("missionGenerated", this.missionGenerated);
			DataSaver.SetInt("missionsTutorialGenerated", this.tutorialMissionGenerated);
			// Each type's static data, ReviveMission included, goes under one shared prefix.
			CoinsCollectMission.saveData("missionData");
			DieMission.saveData("missionData");
			FallMeters.saveData("missionData");
			MegaPixelMission.saveData("missionData");
			PaintedObjectMission.saveData("missionData");
			PaintedPixelsAllMission.saveData("missionData");
			PaintedPixelsMission.saveData("missionData");
			WhitePixelMission.saveData("missionData");
			FallMetersWithouPainting.saveData("missionData");
			PaintObjectByCrashMission.saveData("missionData");
			CoinsCollectAllMission.saveData("missionData");
			FallMetersAllMission.saveData("missionData");
			WhitePixelAllMission.saveData("missionData");
			PaintShapeXAllMission.saveData("missionData");
			PaintShapeXbyCrashMission.saveData("missionData");
			DieBetweenMission.saveData("missionData");
			StartSizeMission.saveData("missionData");
			PaintShapeXinSingleFall.saveData("missionData");
			MegapixelAllMission.saveData("missionData");
			PaintAllObjectMission.saveData("missionData");
			PaintedPixelsByCrashMission.saveData("missionData");
			BuyShapeMission.saveData("missionData");
			PaintDifferentShapes.saveData("missionData");
			BuyHatMission.saveData("missionData");
			FallMetersWithoutCoinsMission.saveData("missionData");
			PaintShapeXbyCrashInSingleFall.saveData("missionData");
			MegapixelBetweenMission.saveData("missionData");
			FallMetersSizeMission.saveData("missionData");
			PaintShapeInRowMission.saveData("missionData");
			PaintShapeRightAfterMission.saveData("missionData");
			MegagemMission.saveData("missionData");
			ShootMissions.saveData("missionData");
			DestroyerCrashMission.saveData("missionData");
			ReviveMission.saveData("missionData");
		}

		/// <summary>
		/// Restores per-type data, registers the canUse delegates, rebuilds levels and refills
		/// slots from saved types. It must run before any selection, because newMission and
		/// updateMissionIndex call the delegates it registers.
		/// </summary>
		public void loadMissions()
		{
			for (int i = 0; i < missionCount; i++)
			{
				// The default of -7 matches the value newMission uses on a full reset.
				this.lastGenerated[i] = DataSaver.GetInt("missionTypeLastGenerated" + i.ToString(), -7);
			}
			// p counts from 0 as the delegates are stored, so each loadData and canUse pair must
			// stay at its createMission number; the 34 pairs fill positions 0 to 33.
			int p = -1;
			PaintedPixelsMission.loadData("missionData");
			this.notCompleteAllMissions[++p] = PaintedPixelsMission.canUse;
			FallMeters.loadData("missionData");
			this.notCompleteAllMissions[++p] = FallMeters.canUse;
			DieMission.loadData("missionData");
			this.notCompleteAllMissions[++p] = DieMission.canUse;
			CoinsCollectMission.loadData("missionData");
			this.notCompleteAllMissions[++p] = CoinsCollectMission.canUse;
			MegaPixelMission.loadData("missionData");
			this.notCompleteAllMissions[++p] = MegaPixelMission.canUse;
			PaintedObjectMission.loadData("missionData");
			this.notCompleteAllMissions[++p] = PaintedObjectMission.canUse;
			PaintedPixelsAllMission.loadData("missionData");
			this.notCompleteAllMissions[++p] = PaintedPixelsAllMission.canUse;
			WhitePixelMission.loadData("missionData");
			this.notCompleteAllMissions[++p] = WhitePixelMission.canUse;
			FallMetersWithouPainting.loadData("missionData");
			this.notCompleteAllMissions[++p] = FallMetersWithouPainting.canUse;
			PaintObjectByCrashMission.loadData("missionData");
			this.notCompleteAllMissions[++p] = PaintObjectByCrashMission.canUse;
			CoinsCollectAllMission.loadData("missionData");
			this.notCompleteAllMissions[++p] = CoinsCollectAllMission.canUse;
			FallMetersAllMission.loadData("missionData");
			this.notCompleteAllMissions[++p] = FallMetersAllMission.canUse;
			WhitePixelAllMission.loadData("missionData");
			this.notCompleteAllMissions[++p] = WhitePixelAllMission.canUse;
			PaintShapeXAllMission.loadData("missionData");
			this.notCompleteAllMissions[++p] = PaintShapeXAllMission.canUse;
			PaintShapeXbyCrashMission.loadData("missionData");
			this.notCompleteAllMissions[++p] = PaintShapeXbyCrashMission.canUse;
			DieBetweenMission.loadData("missionData");
			this.notCompleteAllMissions[++p] = DieBetweenMission.canUse;
			StartSizeMission.loadData("missionData");
			this.notCompleteAllMissions[++p] = StartSizeMission.canUse;
			PaintShapeXinSingleFall.loadData("missionData");
			this.notCompleteAllMissions[++p] = PaintShapeXinSingleFall.canUse;
			MegapixelAllMission.loadData("missionData");
			this.notCompleteAllMissions[++p] = MegapixelAllMission.canUse;
			PaintAllObjectMission.loadData("missionData");
			this.notCompleteAllMissions[++p] = PaintAllObjectMission.canUse;
			PaintedPixelsByCrashMission.loadData("missionData");
			this.notCompleteAllMissions[++p] = PaintedPixelsByCrashMission.canUse;
			BuyShapeMission.loadData("missionData");
			this.notCompleteAllMissions[++p] = BuyShapeMission.canUse;
			PaintDifferentShapes.loadData("missionData");
			this.notCompleteAllMissions[++p] = PaintDifferentShapes.canUse;
			BuyHatMission.loadData("missionData");
			this.notCompleteAllMissions[++p] = BuyHatMission.canUse;
			FallMetersWithoutCoinsMission.loadData("missionData");
			this.notCompleteAllMissions[++p] = FallMetersWithoutCoinsMission.canUse;
			PaintShapeXbyCrashInSingleFall.loadData("missionData");
			this.notCompleteAllMissions[++p] = PaintShapeXbyCrashInSingleFall.canUse;
			MegapixelBetweenMission.loadData("missionData");
			this.notCompleteAllMissions[++p] = MegapixelBetweenMission.canUse;
			FallMetersSizeMission.loadData("missionData");
			this.notCompleteAllMissions[++p] = FallMetersSizeMission.canUse;
			PaintShapeInRowMission.loadData("missionData");
			this.notCompleteAllMissions[++p] = PaintShapeInRowMission.canUse;
			PaintShapeRightAfterMission.loadData("missionData");
			this.notCompleteAllMissions[++p] = PaintShapeRightAfterMission.canUse;
			MegagemMission.loadData("missionData");
			this.notCompleteAllMissions[++p] = MegagemMission.canUse;
			ShootMissions.loadData("missionData");
			this.notCompleteAllMissions[++p] = ShootMissions.canUse;
			DestroyerCrashMission.loadData("missionData");
			this.notCompleteAllMissions[++p] = DestroyerCrashMission.canUse;
			ReviveMission.loadData("missionData");
			this.notCompleteAllMissions[++p] = ReviveMission.canUse;
			// Read before the per-type levels, because it decides which saved levels are rebased.
			this.alowMissionLevel = DataSaver.GetInt("missionLevel", 1);
			for (int i = 0; i < this.missionLevels.Length; i++)
			{
				// A missing key leaves 0, which is below any allowed level, so such types are
				// rebased.
				int loadedDiff = 0;
				if (DataSaver.hasIntKey("missionLevel" + i.ToString()))
				{
					loadedDiff = DataSaver.GetInt("missionLevel" + i.ToString(), 1);
				}
				// A saved level below alowMissionLevel is replaced: the current level's remainder
				// mod 3 moves into the band starting at 3 × (alowMissionLevel / 3), plus 3 if it
				// is still below. For example, with alowMissionLevel 5, level 1 gives 4, then 7;
				// level 2 gives 5.
				if (loadedDiff < this.alowMissionLevel)
				{
					int valN = this.missionLevels[i] % 3 + 3 * (this.alowMissionLevel / 3);
					if (valN < this.alowMissionLevel)
					{
						valN += 3;
					}
					this.missionLevels[i] = valN;
				}
				else
				{
					// A saved level at or above the allowed level is kept as saved.
					this.missionLevels[i] = loadedDiff;
				}
			}
			this.missionGenerated = DataSaver.GetInt("missionGenerated", 0);
			this.tutorialMissionGenerated = DataSaver.GetInt("missionsTutorialGenerated", 0);
			// Run for its effects on alowMissionLevel and missionLevels; pos -1 skips the scored
			// pick, and the candidates are not used here.
			this.updateMissionIndex(-1);
			for (int i = 0; i < this.mission.Length; i++)
			{
				string key = "mission" + i;
				string missionKey = "missionType" + i;
				// -1 means the slot was empty, finished or skipped when saved.
				int missionType = DataSaver.GetInt(missionKey, -1);
				if (missionType > -1)
				{
					// createMission builds a fresh instance and blocks the type; load then
					// restores its progress from the saved string.
					this.createMission(missionType, i);
					this.mission[i].load(DataSaver.GetString(key, string.Empty));
					this.missionHolder[i].ico.spriteId = this.mission[i].getSpriteId();
				}
				else
				{
					// An empty or finished slot is credited its saved coins now and left null for
					// newMission to fill.
					this.mission[i] = null;
					this.missionHolder[i].getReward = 0;
					this.stats.addCoin(DataSaver.GetInt(key + "coin", 0), false);
				}
			}
		}

		/// <summary>
		/// Restarts each active mission, then redraws all slots with refresh on, which also pays
		/// and replaces any slot whose getReward is 0 or more.
		/// </summary>
		public void restartAllMission()
		{
			for (int i = 0; i < this.mission.Length; i++)
			{
				if (this.mission[i] != null)
				{
					this.mission[i].restart();
				}
			}
			this.actualizeMissionTexts(-1, true);
		}

		/// <summary>
		/// Starting level per type: level 1 types are offered first, and types at level 2 or 3 only
		/// after the fallback has raised alowMissionLevel.
		/// </summary>
		private void initMissionLevel()
		{
			this.missionLevels[0] = 1;
			this.missionLevels[1] = 1;
			this.missionLevels[2] = 1;
			this.missionLevels[3] = 1;
			this.missionLevels[4] = 1;
			this.missionLevels[5] = 1;
			this.missionLevels[6] = 1;
			this.missionLevels[7] = 1;
			this.missionLevels[8] = 1;
			this.missionLevels[9] = 2;
			this.missionLevels[10] = 1;
			this.missionLevels[11] = 1;
			this.missionLevels[12] = 1;
			this.missionLevels[13] = 2;
			this.missionLevels[14] = 2;
			this.missionLevels[15] = 2;
			this.missionLevels[16] = 2;
			this.missionLevels[17] = 2;
			this.missionLevels[18] = 1;
			this.missionLevels[19] = 1;
			this.missionLevels[20] = 2;
			this.missionLevels[21] = 1;
			this.missionLevels[22] = 2;
			this.missionLevels[23] = 2;
			this.missionLevels[24] = 1;
			this.missionLevels[25] = 3;
			this.missionLevels[26] = 3;
			this.missionLevels[27] = 3;
			this.missionLevels[28] = 3;
			this.missionLevels[29] = 3;
			this.missionLevels[30] = 2;
			this.missionLevels[31] = 3;
			this.missionLevels[32] = 3;
			this.missionLevels[33] = 1;
		}

		/// <summary>
		/// Forwards the two values to checkSpecialEvent on each active mission; empty slots are
		/// passed over.
		/// </summary>
		public void sendAllmissions(int data1, int data2)
		{
			for (int i = 0; i < this.mission.Length; i++)
			{
				if (this.mission[i] != null)
				{
					this.mission[i].checkSpecialEvent(data1, data2);
				}
			}
		}

		/// <summary>
		/// Order matters: every type is allowed, default levels are set, then loadMissions
		/// registers canUse and may rebase those defaults, and finally newMission fills the slots.
		/// </summary>
		public void init()
		{
			for (int i = 0; i < missionCount; i++)
			{
				this.missionAllowed[i] = true;
			}
			this.initMissionLevel();
			this.loadMissions();
			// Fills only slots that are empty or finished, so loaded in-progress missions keep
			// their slots.
			this.newMission(-1, false);
		}

		/// <summary>
		/// Puts a new instance of type t on slot i and resets the slot's flags. t must be 0 to 33:
		/// for any other value no case matches and missionAllowed[t] throws.
		/// </summary>
		public void createMission(int t, int i)
		{
			switch (t)
			{
			case 0:
				this.mission[i] = new PaintedPixelsMission();
				break;
			case 1:
				this.mission[i] = new FallMeters();
				break;
			case 2:
				this.mission[i] = new DieMission();
				break;
			case 3:
				this.mission[i] = new CoinsCollectMission();
				break;
			case 4:
				this.mission[i] = new MegaPixelMission();
				break;
			case 5:
				this.mission[i] = new PaintedObjectMission();
				break;
			case 6:
				this.mission[i] = new PaintedPixelsAllMission();
				break;
			case 7:
				this.mission[i] = new WhitePixelMission();
				break;
			case 8:
				this.mission[i] = new FallMetersWithouPainting();
				break;
			case 9:
				this.mission[i] = new PaintObjectByCrashMission();
				break;
			case 10:
				this.mission[i] = new CoinsCollectAllMission();
				break;
			case 11:
				this.mission[i] = new FallMetersAllMission();
				break;
			case 12:
				this.mission[i] = new WhitePixelAllMission();
				break;
			case 13:
				this.mission[i] = new PaintShapeXAllMission();
				break;
			case 14:
				this.mission[i] = new PaintShapeXbyCrashMission();
				break;
			case 15:
				this.mission[i] = new DieBetweenMission();
				break;
			case 16:
				this.mission[i] = new StartSizeMission();
				break;
			case 17:
				this.mission[i] = new PaintShapeXinSingleFall();
				break;
			case 18:
				this.mission[i] = new MegapixelAllMission();
				break;
			case 19:
				this.mission[i] = new PaintAllObjectMission();
				break;
			case 20:
				this.mission[i] = new PaintedPixelsByCrashMission();
				break;
			case 21:
				this.mission[i] = new BuyShapeMission();
				break;
			case 22:
				this.mission[i] = new PaintDifferentShapes();
				break;
			case 23:
				this.mission[i] = new BuyHatMission();
				break;
			case 24:
				this.mission[i] = new FallMetersWithoutCoinsMission();
				break;
			case 25:
				this.mission[i] = new PaintShapeXbyCrashInSingleFall();
				break;
			case 26:
				this.mission[i] = new MegapixelBetweenMission();
				break;
			case 27:
				this.mission[i] = new FallMetersSizeMission();
				break;
			case 28:
				this.mission[i] = new PaintShapeInRowMission();
				break;
			case 29:
				this.mission[i] = new PaintShapeRightAfterMission();
				break;
			case 30:
				this.mission[i] = new MegagemMission();
				break;
			case 31:
				this.mission[i] = new ShootMissions();
				break;
			case 32:
				this.mission[i] = new DestroyerCrashMission();
				break;
			case 33:
				this.mission[i] = new ReviveMission();
				break;
			}
			// Blocks the type for scored and fallback picks on other slots until it is released.
			this.missionAllowed[t] = false;
			this.missionHolder[i].missionIndex = t;
			this.mission[i].setStatsManager(this.stats);
			// -1 marks the mission in progress for saveMissions, refreshMissions, newMission and
			// checkAllMissions.
			this.missionHolder[i].getReward = -1;
			this.missionHolder[i].seeInGame = false;
			this.missionHolder[i].skiped = false;
		}

		public void sendMission(int index)
		{
		}

		/// <summary>
		/// Forwards the run size to every active mission.
		/// </summary>
		public void startRun(int size)
		{
			for (int i = 0; i < this.mission.Length; i++)
			{
				if (this.mission[i] != null)
				{
					this.mission[i].startRun(size);
				}
			}
		}

		/// <summary>
		/// Translates the slot background along z by the difference, so it ends at -1.2 - 0.2 ×
		/// index, for example -1.6 for slot 2; update restores the same depths after a pause.
		/// </summary>
		public void notSkipMission(int index, string str)
		{
			float z = -1.2f - index * 0.2f;
			this.missionHolder[index].bg.transform.Translate(0f, 0f, z - this.missionHolder[index].bg.transform.localPosition.z);
		}

		/// <summary>
		/// Puts the slot back at its resting depth before opening the coin menu through the menu
		/// manager.
		/// </summary>
		public void buyCoinSkipMission(int index, string str)
		{
			this.notSkipMission(index, str);
			this.stats.menuManager.initCoinMenuCallback(-1, str);
		}

		/// <summary>
		/// Ends the tutorial from the slot at index: it counts skips, flags the slot to slide out
		/// unpaid, and moves tutorial types up a level so they are not offered again too soon.
		/// </summary>
		public void skipAllTutorialMissions(int index, string str)
		{
			// Counts the remaining tutorial entries plus one; for example, at position 3 of 7 it
			// adds 5.
			this.stats.missionsSkiped += MissionManager.missionOrderTutorial.Length + 1 - this.tutorialMissionGenerated;
			// Setting the position to the tutorial length makes newMission leave the tutorial
			// branch; slot 0 at exactly this value also makes refreshMissions and
			// stopMissionsUpdating refill all slots.
			this.tutorialMissionGenerated = MissionManager.missionOrderTutorial.Length;
			int m = this.missionHolder[index].missionIndex;
			this.notSkipMission(index, str);
			// Zero reward plus skiped makes update slide the slot out without the coin stage.
			this.missionHolder[index].getReward = 0;
			this.missionHolder[index].skiped = true;
			this.missionHolder[index].updating = true;
			this.mission[index].skipThis();
			// Tutorial types up to and including the slot's own type m get level 4, and later ones
			// keep theirs; for example, m = 12 sets types 0, 10 and 12. All seven types get
			// stamped in lastGenerated.
			bool should = true;
			for (int i = 0; i < MissionManager.missionOrderTutorial.Length; i++)
			{
				if (should)
				{
					this.missionLevels[MissionManager.missionOrderTutorial[i]] = 4;
				}
				this.lastGenerated[MissionManager.missionOrderTutorial[i]] = this.missionGenerated;
				if (m == MissionManager.missionOrderTutorial[i])
				{
					should = false;
				}
			}
		}

		/// <summary>
		/// Charges the mission's skip cost in coins and flags the slot so update slides it out
		/// without a reward.
		/// </summary>
		public void skipMission(int index, string str)
		{
			this.notSkipMission(index, str);
			this.missionHolder[index].getReward = 0;
			this.missionHolder[index].skiped = true;
			this.missionHolder[index].updating = true;
			this.stats.addCoin(-this.mission[index].skipCost(), false);
			// skipThis runs once any regular mission has been generated, or for a ReviveMission;
			// while missionGenerated is 0, other missions are left as they are.
			if (this.missionGenerated != 0 || this.mission[index] is ReviveMission)
			{
				this.mission[index].skipThis();
			}
			this.stats.missionsSkiped++;
		}

		/// <summary>
		/// Fills slot index, or all three slots for -1, when the slot is empty, its mission is
		/// finished (getReward not -1), or replaceAll is set. Tutorial types come first, then the
		/// scripted start, then missionOrderFirst, then candidates from updateMissionIndex.
		/// </summary>
		public void newMission(int index = -1, bool replaceAll = false)
		{
			// A full reset back to a fresh game: stamps, the completed stack, each type's
			// nextDifficult, levels, allowed flags and counters; every slot is then replaced
			// because replaceAll forces it.
			if (replaceAll)
			{
				for (int i = 0; i < missionCount; i++)
				{
					this.lastGenerated[i] = -7;
				}
				completedMisiionIndex.Clear();
				CoinsCollectMission.nextDifficult = 0;
				DieMission.nextDifficult = 0;
				FallMeters.nextDifficult = 0;
				FallMetersWithouPainting.nextDifficult = 0;
				MegaPixelMission.nextDifficult = 0;
				PaintedObjectMission.nextDifficult = 0;
				PaintedPixelsAllMission.nextDifficult = 0;
				PaintedPixelsMission.nextDifficult = 0;
				WhitePixelMission.nextDifficult = 0;
				PaintObjectByCrashMission.nextDifficult = 0;
				CoinsCollectAllMission.nextDifficult = 0;
				FallMetersAllMission.nextDifficult = 0;
				WhitePixelAllMission.nextDifficult = 0;
				PaintShapeXAllMission.nextDifficult = 0;
				PaintShapeXbyCrashMission.nextDifficult = 0;
				DieBetweenMission.nextDifficult = 0;
				StartSizeMission.nextDifficult = 0;
				PaintShapeXinSingleFall.nextDifficult = 0;
				MegapixelAllMission.nextDifficult = 0;
				PaintAllObjectMission.nextDifficult = 0;
				PaintedPixelsByCrashMission.nextDifficult = 0;
				BuyShapeMission.nextDifficult = 0;
				PaintDifferentShapes.nextDifficult = 0;
				BuyHatMission.nextDifficult = 0;
				FallMetersWithoutCoinsMission.nextDifficult = 0;
				PaintShapeXbyCrashInSingleFall.nextDifficult = 0;
				MegapixelBetweenMission.nextDifficult = 0;
				FallMetersSizeMission.nextDifficult = 0;
				PaintShapeInRowMission.nextDifficult = 0;
				PaintShapeRightAfterMission.nextDifficult = 0;
				MegagemMission.nextDifficult = 0;
				ShootMissions.nextDifficult = 0;
				DestroyerCrashMission.nextDifficult = 0;
				ReviveMission.nextDifficult = 0;
				this.initMissionLevel();
				for (int i = 0; i < this.missionAllowed.Length; i++)
				{
					this.missionAllowed[i] = true;
				}
				this.alowMissionLevel = 1;
				this.tutorialMissionGenerated = 0;
				this.missionGenerated = 0;
			}
			// For index -1 the range is slots 0 to 2; otherwise it is that single slot.
			int from = 0;
			int allLims = this.mission.Length;
			if (index != -1)
			{
				from = index;
				allLims = from + 1;
			}
			// Tutorial phase, while unread tutorial entries remain.
			if (tutorialMissionGenerated < missionOrderTutorial.Length)
			{
				// When from is 0, slot 0 takes the next tutorial mission; slots 1 and 2 get
				// tutorial missions only outside a first run.
				if (from == 0)
				{
					// Passes over tutorial types whose canUse fails at this point.
					while (tutorialMissionGenerated < missionOrderTutorial.Length && !this.notCompleteAllMissions[missionOrderTutorial[this.tutorialMissionGenerated]](this.stats.finishedMissions, this.stats.allColoretPixels))
					{
						tutorialMissionGenerated++;
					}

					// If the list runs out here, control falls through to the regular choice below
					// without the bg activation step.
					if (tutorialMissionGenerated < missionOrderTutorial.Length)
					{
						if (this.mission[0] == null || this.missionHolder[0].getReward != -1 || replaceAll)
						{
							this.createMission(missionOrderTutorial[this.tutorialMissionGenerated], 0);
							this.lastGenerated[missionOrderTutorial[this.tutorialMissionGenerated]] = this.missionGenerated;
							this.tutorialMissionGenerated++;
							this.mission[0].start();
							this.missionHolder[0].ico.spriteId = this.mission[0].getSpriteId();
							this.missionHolder[0].ico.color = ColorManager.coloredColor[1, UnityEngine.Random.Range(0, 2)];
							this.missionHolder[0].desc.text = this.mission[0].getDescription();
							this.missionHolder[0].desc.Commit();
							this.missionHolder[0].reward.text = (this.mission[0].getReward() * 1).ToString();
							this.missionHolder[0].reward.Commit();
							this.missionHolder[0].ico.gameObject.SetActive(true);
							this.missionHolder[0].reward.gameObject.SetActive(true);
							this.missionHolder[0].coinSprite.gameObject.SetActive(true);
							this.missionHolder[0].updating = false;
						}
						for (int i = 1; i < allLims; i++)
						{
							// During a first run the extra slots are emptied and hidden, so only
							// slot 0 shows.
							if (this.stats.firstRun)
							{
								this.mission[i] = null;
								this.missionHolder[i].bg.gameObject.SetActive(false);
							}
							else if (this.mission[i] == null || this.missionHolder[i].getReward != -1 || replaceAll)
							{
								while (tutorialMissionGenerated < missionOrderTutorial.Length && !this.notCompleteAllMissions[missionOrderTutorial[this.tutorialMissionGenerated]](this.stats.finishedMissions, this.stats.allColoretPixels))
								{
									tutorialMissionGenerated++;
								}
								if (tutorialMissionGenerated < missionOrderTutorial.Length)
								{
									this.createMission(missionOrderTutorial[this.tutorialMissionGenerated], i);
									this.lastGenerated[missionOrderTutorial[this.tutorialMissionGenerated]] = this.missionGenerated;
									this.tutorialMissionGenerated++;
									this.mission[i].start();
									this.missionHolder[i].ico.spriteId = this.mission[i].getSpriteId();
									this.missionHolder[i].ico.color = ColorManager.coloredColor[1, UnityEngine.Random.Range(0, 2)];
									this.missionHolder[i].desc.text = this.mission[i].getDescription();
									this.missionHolder[i].desc.Commit();
									this.missionHolder[i].reward.text = (this.mission[i].getReward() * 1).ToString();
									this.missionHolder[i].reward.Commit();
									this.missionHolder[i].ico.gameObject.SetActive(true);
									this.missionHolder[i].reward.gameObject.SetActive(true);
									this.missionHolder[i].coinSprite.gameObject.SetActive(true);
									this.missionHolder[i].updating = false;
									this.missionHolder[i].bg.gameObject.SetActive(true);
								}
								else
								{
									// The list ran out partway through: the repeated call now
									// takes the regular path, and slots just filled are left alone
									// because their getReward is -1.
									this.newMission(index, false);
									return;
								}
							}
						}
						// The tutorial phase ends the call, so no regular choice runs for these
						// slots.
						return;
					}
				}
				else
				{
					// The loop starts at slot 1 rather than at from, so with index 2 an empty or
					// finished slot 1 is filled as well.
					for (int i = 1; i < allLims; i++)
					{
						if (this.stats.firstRun)
						{
							this.mission[i] = null;
							this.missionHolder[i].bg.gameObject.SetActive(false);
						}
						else if (this.mission[i] == null || this.missionHolder[i].getReward != -1 || replaceAll)
						{
							while (tutorialMissionGenerated < missionOrderTutorial.Length && !this.notCompleteAllMissions[missionOrderTutorial[this.tutorialMissionGenerated]](this.stats.finishedMissions, this.stats.allColoretPixels))
							{
								tutorialMissionGenerated++;
							}
							if (tutorialMissionGenerated < missionOrderTutorial.Length)
							{
								this.createMission(missionOrderTutorial[this.tutorialMissionGenerated], i);
								this.lastGenerated[missionOrderTutorial[this.tutorialMissionGenerated]] = this.missionGenerated;
								this.tutorialMissionGenerated++;
								this.mission[i].start();
								this.missionHolder[i].ico.spriteId = this.mission[i].getSpriteId();
								this.missionHolder[i].ico.color = ColorManager.coloredColor[1, UnityEngine.Random.Range(0, 2)];
								this.missionHolder[i].desc.text = this.mission[i].getDescription();
								this.missionHolder[i].desc.Commit();
								this.missionHolder[i].reward.text = (this.mission[i].getReward() * 1).ToString();
								this.missionHolder[i].reward.Commit();
								this.missionHolder[i].ico.gameObject.SetActive(true);
								this.missionHolder[i].reward.gameObject.SetActive(true);
								this.missionHolder[i].coinSprite.gameObject.SetActive(true);
								this.missionHolder[i].updating = false;
								this.missionHolder[i].bg.gameObject.SetActive(true);
							}
							else
							{
								this.newMission(index, false);
								return;
							}
						}
					}
						return;
				}
			}
			else
			{
				// Regular phase: the slots in range are made visible before they are filled.
				for (int i = from; i < allLims; i++)
				{
					this.missionHolder[i].bg.gameObject.SetActive(true);
				}
			}

			// Only slots that are empty, finished or forced get a new mission; in-progress
			// missions stay.
			for (int i = from; i < allLims; i++)
			{
				if (this.mission[i] == null || this.missionHolder[i].getReward != -1 || replaceAll)
				{
					// Candidates for this slot; the scripted and ordered choices below run only
					// when this finds at least one.
					this.updateMissionIndex(i);
					// No candidate: the slot shows NO MORE MISSIONS with icon, reward and coin
					// hidden, and checkAllMissions tries the empty slot again after the next run.
					if (this.missionForUse < 1)
					{
						this.mission[i] = null;
						this.missionHolder[i].desc.text = "NO MORE MISSIONS";
						this.missionHolder[i].desc.Commit();
						this.missionHolder[i].ico.gameObject.SetActive(false);
						this.missionHolder[i].reward.gameObject.SetActive(false);
						this.missionHolder[i].getReward = 0;
						this.missionHolder[i].skiped = false;
						this.missionHolder[i].coinSprite.gameObject.SetActive(false);
					}
					else
					{
						// A uniform random pick among the valid candidates, used unless a scripted
						// or ordered choice overrides it.
						int index2 = this.missionIndexs[UnityEngine.Random.Range(0, this.missionForUse)];
						// Scripted start: the first of types 0, 10, 12, 11, 4, 19 whose
						// nextDifficult is still 0 is forced, and missionGenerated becomes -1 so
						// the increment leaves it at 0 and this check repeats next time. For
						// example, with 0 and 10 already set, type 12 is forced.
						if (this.missionGenerated == 0)
						{
							if (PaintedPixelsMission.nextDifficult == 0)
							{
								PaintedPixelsMission.nextDifficult = 1;
								this.missionGenerated = -1;
								index2 = 0;
							}
							else if (CoinsCollectAllMission.nextDifficult == 0)
							{
								CoinsCollectAllMission.nextDifficult = 1;
								this.missionGenerated = -1;
								index2 = 10;
							}
							else if (WhitePixelAllMission.nextDifficult == 0)
							{
								WhitePixelAllMission.nextDifficult = 1;
								this.missionGenerated = -1;
								index2 = 12;
							}
							else if (FallMetersAllMission.nextDifficult == 0)
							{
								FallMetersAllMission.nextDifficult = 1;
								this.missionGenerated = -1;
								index2 = 11;
							}
							else if (MegaPixelMission.nextDifficult == 0 && this.missionLevels[4] < 4)
							{
								this.missionGenerated = -1;
								index2 = 4;
							}
							else if (PaintAllObjectMission.nextDifficult == 0)
							{
								PaintAllObjectMission.nextDifficult = 1;
								this.missionGenerated = -1;
								index2 = 19;
							}
						}
						// After the scripted start, missionOrderFirst at position missionGenerated
						// overrides the pick, passing over types whose canUse fails; for example,
						// if type 1 is usable at position 0, it is made and the count becomes 1.
						if (this.missionGenerated >= 0)
						{
							while (this.missionGenerated < missionOrderFirst.Length)
							{
								if (this.notCompleteAllMissions[missionOrderFirst[this.missionGenerated]](this.stats.finishedMissions, this.stats.allColoretPixels))
								{
									break;
								}
								this.missionGenerated++;
							}
							if (this.missionGenerated < missionOrderFirst.Length)
							{
								index2 = missionOrderFirst[this.missionGenerated];
							}
						}
						// This blocks the type, attaches stats and marks the slot in progress.
						this.createMission(index2, i);
						this.stats.missionGeneratedFromBougtShape++;
						this.stats.missionGeneratedFromBougtBigShape++;
						// Any regular mission keeps the tutorial branch off until a replaceAll
						// reset; the +100 keeps equality checks against the tutorial length false.
						this.tutorialMissionGenerated = missionOrderTutorial.Length + 100;
						this.missionGenerated++;
						// Stamped after the increment, so lastGenerated holds the new count that
						// the 15-generation gap is measured from.
						this.lastGenerated[index2] = this.missionGenerated;
						this.mission[i].start();
						this.missionHolder[i].ico.spriteId = this.mission[i].getSpriteId();
						this.missionHolder[i].ico.color = ColorManager.coloredColor[1, UnityEngine.Random.Range(0, 2)];
						this.missionHolder[i].desc.text = this.mission[i].getDescription();
						this.missionHolder[i].desc.Commit();
						this.missionHolder[i].reward.text = (this.mission[i].getReward() * 1).ToString();
						this.missionHolder[i].reward.Commit();
						this.missionHolder[i].ico.gameObject.SetActive(true);
						this.missionHolder[i].reward.gameObject.SetActive(true);
						this.missionHolder[i].coinSprite.gameObject.SetActive(true);
						this.missionHolder[i].updating = false;
						string hintText = this.mission[i].getHintText();
						// The hint button is live only when the mission has a target menu or hint
						// text, and only while it is not complete.
						bool hintButtonEnabled = (this.mission[i].getTargetMenu() != MenuManager.menus.none || hintText != string.Empty) && !this.mission[i].isComplete();
						this.missionHolder[i].bg.GetComponent<tk2dButton>().enabled = hintButtonEnabled;
						this.missionHolder[i].button.gameObject.SetActive(hintButtonEnabled);
						// A target menu without hint text shows the shop label at 0.6 scale; every
						// other case shows "?" at full scale.
						if (this.mission[i].getTargetMenu() != MenuManager.menus.none && hintText == string.Empty)
						{
							this.missionHolder[i].txt.text = Language.Get("MAIN_MENU_SHOP");
							this.missionHolder[i].txt.scale = new Vector3(0.6f, 0.6f, 1f);
							this.missionHolder[i].txt.Commit();
						}
						else
						{
							this.missionHolder[i].txt.text = "?";
							this.missionHolder[i].txt.scale = new Vector3(1f, 1f, 1f);
							this.missionHolder[i].txt.Commit();
						}
					}
				}
			}
		}

		/// <summary>
		/// Pays and replaces each slot whose mission finished or was skipped (getReward 0 or more),
		/// fixes the icons, then allows the completed types again.
		/// </summary>
		public void refreshMissions()
		{
			for (int i = 0; i < this.mission.Length; i++)
			{
				if (this.mission[i] != null)
				{
					if (this.missionHolder[i].getReward >= 0)
					{
						// Pays reward × multiplier; skipped slots hold 0 and pay nothing, and the
						// zeroing below prevents a second payment.
						this.stats.addCoin(this.missionHolder[i].getReward * this.stats.gainCoinMultiplier, false);
						this.missionHolder[i].getReward = 0;
						// Slot 0 sitting exactly at the end of the tutorial refills every slot,
						// which moves slots 1 and 2 into the regular phase as well.
						if (i == 0 && this.tutorialMissionGenerated == MissionManager.missionOrderTutorial.Length)
						{
							this.newMission(-1, false);
						}
						else
						{
							this.newMission(i, false);
						}
					}
					// Checked again because newMission may have left the slot null.
					if (this.mission[i] != null && this.mission[i].isComplete())
					{
						this.missionHolder[i].ico.spriteId = Mission.completedSpriteId;
						this.missionHolder[i].ico.color = ColorManager.greenOkColor;
					}
					else if (this.missionHolder[i].ico.color == ColorManager.greenOkColor)
					{
						// A slot still green from a finished mission gets a normal colour back.
						this.missionHolder[i].ico.color = ColorManager.coloredColor[1, UnityEngine.Random.Range(0, 2)];
					}
				}
			}
			// Released only after the slots have been refilled, so the new picks above could not
			// choose the types just completed.
			while (completedMisiionIndex.Count > 0)
			{
				this.missionAllowed[completedMisiionIndex.Pop()] = true;
			}
		}

		/// <summary>
		/// Redraws description, reward, icon and hint button for one slot, or for all slots when
		/// index is -1; refresh first pays and replaces finished slots.
		/// </summary>
		public void actualizeMissionTexts(int index = -1, bool refresh = true)
		{
			if (index != -1)
			{
				// An empty slot just has its hint button turned off.
				if (this.mission[index] == null)
				{
					this.missionHolder[index].bg.GetComponent<tk2dButton>().enabled = false;
					this.missionHolder[index].button.gameObject.SetActive(false);
				}
				else
				{
					this.missionHolder[index].desc.text = this.mission[index].getDescription();
					this.missionHolder[index].desc.Commit();
					this.missionHolder[index].reward.text = (this.mission[index].getReward() * 1).ToString();
					this.missionHolder[index].reward.Commit();
					string hintText = this.mission[index].getHintText();
					// In this one-slot form, a target menu enables the button even when the
					// mission is complete; hint text alone needs the mission to be incomplete.
					bool hintButtonEnabled = this.mission[index].getTargetMenu() != MenuManager.menus.none || (hintText != string.Empty && !this.mission[index].isComplete());
					this.missionHolder[index].bg.GetComponent<tk2dButton>().enabled = hintButtonEnabled;
					this.missionHolder[index].button.gameObject.SetActive(hintButtonEnabled);
					if (this.mission[index].isComplete())
					{
						this.missionHolder[index].ico.spriteId = Mission.completedSpriteId;
						this.missionHolder[index].ico.color = ColorManager.greenOkColor;
					}
					else
					{
						this.missionHolder[index].ico.spriteId = this.mission[index].getSpriteId();
						this.missionHolder[index].ico.color = ColorManager.coloredColor[1, UnityEngine.Random.Range(0, 2)];
					}
					if (this.mission[index].getTargetMenu() != MenuManager.menus.none && hintText == string.Empty)
					{
						this.missionHolder[index].txt.text = Language.Get("MAIN_MENU_SHOP");
						this.missionHolder[index].txt.scale = new Vector3(0.6f, 0.6f, 1f);
						this.missionHolder[index].txt.Commit();
					}
					else
					{
						this.missionHolder[index].txt.text = "?";
						this.missionHolder[index].txt.scale = new Vector3(1f, 1f, 1f);
						this.missionHolder[index].txt.Commit();
					}
				}
			}
			else
			{
				// Refreshing first means paid and replaced slots are drawn with their new
				// missions.
				if (refresh)
				{
					this.refreshMissions();
				}
				for (int i = 0; i < this.mission.Length; i++)
				{
					if (this.mission[i] != null)
					{
						if (this.mission[i].isComplete())
						{
							this.missionHolder[i].ico.spriteId = Mission.completedSpriteId;
							this.missionHolder[i].ico.color = ColorManager.greenOkColor;
						}
						else
						{
							this.missionHolder[i].ico.spriteId = this.mission[i].getSpriteId();
							this.missionHolder[i].ico.color = ColorManager.coloredColor[1, UnityEngine.Random.Range(0, 2)];
						}
						this.missionHolder[i].desc.text = this.mission[i].getDescription();
						this.missionHolder[i].desc.Commit();
						this.missionHolder[i].reward.text = (this.mission[i].getReward() * 1).ToString();
						this.missionHolder[i].reward.Commit();
						string hintText = this.mission[i].getHintText();
						// For all slots the button also needs the game not to be alive, so hints
						// can be clicked only outside a run.
						bool hintButtonEnabled = (this.mission[i].getTargetMenu() != MenuManager.menus.none || hintText != string.Empty) && !this.stats.menuManager.gameManager.alive && !this.mission[i].isComplete();
						this.missionHolder[i].bg.GetComponent<tk2dButton>().enabled = hintButtonEnabled;
						this.missionHolder[i].button.gameObject.SetActive(hintButtonEnabled);
						if (this.mission[i].getTargetMenu() != MenuManager.menus.none && hintText == string.Empty)
						{
							this.missionHolder[i].txt.text = Language.Get("MAIN_MENU_SHOP");
							this.missionHolder[i].txt.scale = new Vector3(0.6f, 0.6f, 1f);
							this.missionHolder[i].txt.Commit();
						}
						else
						{
							this.missionHolder[i].txt.text = "?";
							this.missionHolder[i].txt.scale = new Vector3(1f, 1f, 1f);
							this.missionHolder[i].txt.Commit();
						}
					}
					else
					{
						this.missionHolder[i].bg.GetComponent<tk2dButton>().enabled = false;
						this.missionHolder[i].button.gameObject.SetActive(false);
					}
				}
			}
		}

		/// <summary>
		/// Looks at one slot per call, moving round 0, 1, 2 with 2 wrapping to 0, and returns its
		/// mission the first time it is seen complete; otherwise returns null. seeInGame stops
		/// repeat reports until unSee clears it.
		/// </summary>
		public Mission checkInGame()
		{
			this.missionIndexToCheck = (this.missionIndexToCheck + 1) % 3;
			if (this.mission[this.missionIndexToCheck] != null && !this.missionHolder[this.missionIndexToCheck].seeInGame && this.mission[this.missionIndexToCheck].isComplete())
			{
				this.missionHolder[this.missionIndexToCheck].seeInGame = true;
				// Sound is asked for only when a different slot is reported than the last one.
				this.playSound = this.lastShowed != this.missionIndexToCheck;
				this.lastShowed = this.missionIndexToCheck;
				return this.mission[this.missionIndexToCheck];
			}
			return null;
		}

		/// <summary>
		/// Lets checkInGame report the last shown slot again; nothing happens before any slot has
		/// been shown.
		/// </summary>
		public void unSee()
		{
			if (this.lastShowed >= 0)
			{
				this.missionHolder[this.lastShowed].seeInGame = false;
			}
		}

		/// <summary>
		/// End-of-run pass: it marks finished missions for the reward animation, records progress
		/// and level raises, fills empty slots, and resets slot depths and the animation state.
		/// </summary>
		public void checkAllMissions()
		{
			for (int i = 0; i < this.mission.Length; i++)
			{
				if (this.mission[i] != null)
				{
					if (this.mission[i].isComplete())
					{
						this.sendMission(i);
						if (this.mission[i] is ReviveMission)
						{
							// A finished ReviveMission sets its type's nextDifficult to 3.
							ReviveMission.nextDifficult = 3;
						}
						// updating makes update play the icon and coin stage; getReward holds the
						// amount so a forced stop or a refresh can still pay it if that stage is
						// cut short.
						this.missionHolder[i].updating = true;
						this.missionHolder[i].getReward = this.mission[i].getReward() * 1;
						// The type stays blocked until this entry is popped.
						completedMisiionIndex.Push(this.missionHolder[i].missionIndex);
						this.stats.finishMission();
						// The level grows by its remainder mod 3 plus 3 × (1 + alowMissionLevel /
						// 3); for example, level 1 with alowMissionLevel 1 becomes 1 + 1 + 3 = 5.
						this.missionLevels[this.missionHolder[i].missionIndex] += this.missionLevels[this.missionHolder[i].missionIndex] % 3 + 3 * (1 + this.alowMissionLevel / 3);
						// The text from the last '(' onwards, plus the character before it, is cut
						// when that '(' lies past index 1; for example, "Collect 50 coins (10/50)"
						// becomes "Collect 50 coins".
						string fixedDescription = this.mission[i].getDescription();
						int indexToweird = fixedDescription.LastIndexOf('(');
						if (indexToweird > 1)
						{
							fixedDescription = fixedDescription.Substring(0, indexToweird - 1);
						}
						// With a valid session, a graph action carrying the reward, the trimmed
						// description and a link keyed by type number is posted, and the reply
						// goes to stats.fbActivityCallback.
						if (FacebookAndroid.isSessionValid())
						{
							Facebook.instance.graphRequest("me/mega-dead-pixel:finish", Prime31.HTTPVerb.POST, new Dictionary<string, object>
							{
								{
									"coins_gained",
									this.mission[i].getReward()
								},
								{
									"mission_description",
									fixedDescription
								},
								{
									"mission",
									"https://game.example/mega-dead-pixel/fb/object.php?object=mission/" + this.missionHolder[i].missionIndex.ToString()
								}
							}, new Action<string, object>(this.stats.fbActivityCallback));
						}
					}
					else
					{
						// Unfinished missions go back to in progress, with no animation pending.
						this.missionHolder[i].updating = false;
						this.missionHolder[i].getReward = -1;
					}
					// The normal sprite is set even for finished missions; update swaps in the
					// completed sprite during its icon stage.
					this.missionHolder[i].ico.spriteId = this.mission[i].getSpriteId();
					this.missionHolder[i].ico.color = ColorManager.coloredColor[1, UnityEngine.Random.Range(0, 2)];
				}
				else
				{
					// Outside a first run, an empty slot gets a new mission but stays hidden until
					// update reveals it.
					if (!this.stats.firstRun)
					{
						this.newMission(i, false);
						if (this.mission[i] != null)
						{
							this.missionHolder[i].ico.spriteId = this.mission[i].getSpriteId();
						}
						this.missionHolder[i].ico.color = ColorManager.coloredColor[1, UnityEngine.Random.Range(0, 2)];
						this.missionHolder[i].updating = false;
						this.missionHolder[i].getReward = -1;
						this.missionHolder[i].bg.gameObject.SetActive(false);
					}
					this.missionHolder[i].updating = false;
				}
				// Translating by minus the current z puts the slot at depth 0.
				this.missionHolder[i].bg.transform.Translate(0f, 0f, -this.missionHolder[i].bg.transform.localPosition.z);
				// Skip buttons stay hidden until update finds no slot animating.
				this.missionHolder[i].skipButton.gameObject.SetActive(false);
			}
			// Clears any pause or half-done stage, so the next update starts fresh with the first
			// updating slot.
			this.waitTime = 0f;
			this.startUpdate = false;
			this.stats.clear();
		}

		/// <summary>
		/// Drops every tracked flying coin, stopping those still targeting, then hides the mission
		/// animation, pays and redraws all slots, and starts the stats save coroutine.
		/// </summary>
		public void clearFlayCoins(float f = 0f, bool b = false)
		{
			while (this.coinInScene.Count > 0)
			{
				CrashScript crashScript = this.coinInScene.Pop();
				if (crashScript.targeting)
				{
					crashScript.stopTargeting();
				}
			}
			this.stats.hideMissionAnim();
			this.actualizeMissionTexts(-1, true);
			this.stats.startSaceCorutine();
		}

		/// <summary>
		/// Without force, slides all slots left and then closes or clicks the end menu; it returns
		/// false while still sliding. With force, it finishes every pending slot at once, paying
		/// and replacing it, and returns true.
		/// </summary>
		public bool stopMissionsUpdating(bool force = false)
		{
			if(!force)
			{
				bool should = false;
				for (int i = 0; i < this.mission.Length; i++)
				{
					// Moves left at 1200 units per second until x is -120 or less; from x 0 this
					// takes about 0.1 s.
					if (missionHolder[i].bg.transform.localPosition.x > -120)
					{
						should = true;
						missionHolder[i].bg.transform.Translate(-Time.deltaTime * 1200, 0f, 0f);
					}
				}
				if (!should)
				{
					// The end menu is hidden if its mover is off to the left or still moving;
					// otherwise it is clicked.
					if (stats.menuManager.menuHolder.mover.targetXpos < -335 || stats.menuManager.menuHolder.mover.moveIn || stats.menuManager.menuHolder.mover.moveOut)
					{
						stats.menuManager.menuHolder.hideInEndmenu();
					}
					else
					{
						stats.menuManager.menuHolder.Click();
						return true;
					}
					return true;
				}
				// Some slot is still sliding, so the caller should call again next frame.
				return false;
			}
			else
			{
				for (int i = 0; i < this.mission.Length; i++)
				{
					if (this.missionHolder[i].updating)
					{
						if (this.mission[i] != null)
						{
							// Skipped slots are not paid, and zeroing getReward after paying stops
							// update or refreshMissions from paying again.
							if (!this.missionHolder[i].skiped)
							{
								this.stats.addCoin(this.missionHolder[i].getReward * this.stats.gainCoinMultiplier, false);
								this.missionHolder[i].getReward = 0;
							}
							int index = this.missionHolder[i].missionIndex;
							// Slot 0 at exactly the end of the tutorial refills all slots instead
							// of just this one.
							if (i == 0 && this.tutorialMissionGenerated == MissionManager.missionOrderTutorial.Length)
							{
								this.newMission(-1, false);
							}
							else
							{
								this.newMission(i, false);
							}
							// Released after newMission, so the scored and fallback picks for this
							// slot skipped the old type. The level moves to its remainder mod 3
							// plus 3 × (1 + alowMissionLevel / 3); for example, level 7 with
							// alowMissionLevel 4 gives 1 + 6 = 7.
							this.missionAllowed[index] = true;
							this.missionLevels[index] = this.missionLevels[index] % 3 + 3 * (1 + this.alowMissionLevel / 3);
							// A second try once the old type is allowed again, in case the first
							// found no candidate.
							if (this.mission[i] == null)
							{
								this.newMission(i, false);
							}
							this.actualizeMissionTexts(i, true);
						}
						this.missionHolder[i].updating = false;
					}
				}
				return true;
			}
		}

		/// <summary>
		/// Places and shows the double-coin icon beside slot 0's coin sprite, at the same offset
		/// update uses.
		/// </summary>
		public void debugGainCoin()
		{
			int index = 0;
			this.stats.doubleIco.transform.position = new Vector3(this.missionHolder[index].coinSprite.position.x + 80f, this.missionHolder[index].coinSprite.position.y - 3f, this.missionHolder[index].coinSprite.position.z);
			this.stats.doubleIco.show();
		}

		/// <summary>
		/// Per-frame driver: it runs any pause, then animates the first updating slot (icon and
		/// coin stage, then slide-out and replacement), and when idle reveals slots and skip
		/// buttons and releases completed types.
		/// </summary>
		public void update()
		{
			this.startMissionUpdating = true;
			if (this.waitTime > 0f)
			{
				this.waitTime -= Time.deltaTime;
				// As the pause crosses zero, the pause screen goes away and every slot returns to
				// its resting depth of -1.2 - 0.2 × index.
				if (this.waitTime < 0f)
				{
					this.pauseScreen.gameObject.SetActive(false);
					for (int i = 0; i < this.missionHolder.Length; i++)
					{
						this.missionHolder[i].bg.transform.Translate(0f, 0f, -1.2f - i * 0.2f - this.missionHolder[i].bg.transform.localPosition.z);
					}
					// startUpdate is still true only after an icon stage, so the mission
					// background animation is added just then.
					if (this.startUpdate)
					{
						this.stats.addMissionAnimBG(1);
					}
				}
				else
				{
					return;
				}
			}
			// Only the first slot that is updating and has a mission is handled per frame; the
			// return below makes the others wait their turn.
			for (int i = 0; i < this.mission.Length; i++)
			{
				if (this.missionHolder[i].updating)
				{
					if (this.mission[i] != null)
					{
						// Icon stage, for a finished slot that was not skipped: completed icon,
						// scale effect, sound, pause screen and a 1.5 s wait.
						if (!this.startUpdate && !this.missionHolder[i].skiped)
						{
							this.missionHolder[i].ico.spriteId = Mission.completedSpriteId;
							this.missionHolder[i].ico.color = ColorManager.greenOkColor;
							this.missionHolder[i].ico.GetComponent<Scaler>().startDir = 1;
							this.missionHolder[i].ico.GetComponent<Scaler>().startScale();
							this.stats.audioPlay.playMissionSigned();
							this.startUpdate = true;
							// Moved to z -3, apart from the other slots' resting depths of -1.2 to
							// -1.6.
							this.missionHolder[i].bg.transform.Translate(0f, 0f, -3f - this.missionHolder[i].bg.transform.localPosition.z);
							this.pauseScreen.gameObject.SetActive(true);
							this.waitTime = 1.5f;
							// One coin per 3 reward, clamped to 10..60; for example, reward 90
							// gives 30 coins, 15 gives 10, and 300 gives 60.
							int cc = this.mission[i].getReward() / 3;
							if (cc < 10)
							{
								cc = 10;
							}
							if (cc > 60)
							{
								cc = 60;
							}
							// The crash pool always keeps at least one entry; launch delays of
							// coins × 1.25 / cc spread the coins over 1.25 s.
							for (int coins = 0; coins < cc && GridManager.crashPool.Count > 1; coins++)
							{
								CrashScript coin = GridManager.crashPool.Pop();
								coin.startMoveCoin(this.missionHolder[i].coinSprite.position.x, this.missionHolder[i].coinSprite.position.y, -9.5f, this.icoCoins.position.x, this.icoCoins.position.y, 0.5f, (float)coins * (1.25f / cc));
								coin.transform.parent = this.icoCoins;
								// With sfxSet 1, every coin plays when cc is below 25; at 25 or
								// more, all coins play if cc is even and none play if it is odd.
								if (StatsManager.sfxSet == 1 && (cc < 25 || cc % 2 < 1))
								{
									coin.GetComponent<AudioSource>().clip = this.stats.audioPlay.coinGain;
									coin.GetComponent<AudioSource>().PlayDelayed(0.5f + coins * (1.25f / cc));
								}
								this.coinInScene.Push(coin);
							}
							this.stats.addCoin(this.mission[i].getReward() * this.stats.gainCoinMultiplier * 1, false);
							if (this.stats.gainCoinMultiplier > 1)
							{
								this.stats.doubleIco.transform.position = new Vector3(this.missionHolder[i].coinSprite.position.x + 80f, this.missionHolder[i].coinSprite.position.y - 3f, this.missionHolder[i].coinSprite.position.z);
								this.stats.doubleIco.show();
							}
							// Zeroed after paying, so a forced stop or a refresh does not pay
							// again.
							this.missionHolder[i].getReward = 0;
						}
						else
						{
							// Slide stage, for a skipped slot or after the icon stage.
							this.missionHolder[i].bg.transform.Translate(Time.deltaTime * MissionManager.missionMoveSpeed, 0f, 0f);
							// After the tutorial, the hint moves along with slot 0.
							if (i == 0 && this.tutorialMissionGenerated >= MissionManager.missionOrderTutorial.Length)
							{
								this.tutorialMissionHint.Translate((Time.deltaTime * MissionManager.missionMoveSpeed), 0f, 0f);
							}
							// Past x 700 the slot is replaced.
							if (this.missionHolder[i].bg.transform.localPosition.x > 700f)
							{
								this.missionHolder[i].updating = false;
								int index = this.missionHolder[i].missionIndex;
								// newMission runs before the release below, so the scored and
								// fallback picks skip the old type; the level then moves into the
								// band above alowMissionLevel.
								this.newMission(i, false);
								this.missionAllowed[index] = true;
								this.missionLevels[index] = this.missionLevels[index] % 3 + 3 * (1 + this.alowMissionLevel / 3);
								if (this.mission[i] == null)
								{
									this.newMission(i, false);
								}
								this.stats.audioPlay.playNewMission();
								this.actualizeMissionTexts(i, true);
								// Replays the background's entry movement after a 0.1 s delay.
								this.missionHolder[i].bg.startDelay = 0.1f;
								this.missionHolder[i].bg.reset();
								this.missionHolder[i].bg.start();
								// When slot 0 is replaced, hidden slots that now hold missions are
								// shown and animated in too.
								if (i == 0)
								{
									for (int k = i + 1; k < this.missionHolder.Length; k++)
									{
										if (this.mission[k] != null && !this.missionHolder[k].bg.gameObject.activeSelf)
										{
											this.actualizeMissionTexts(k, true);
											this.missionHolder[k].bg.gameObject.SetActive(true);
											this.missionHolder[k].bg.startDelay = 0.1f;
											this.missionHolder[k].bg.reset();
											this.missionHolder[k].bg.start();
										}
									}
								}
								// A short 0.5 s pause follows, and the next updating slot starts
								// at its icon stage.
								this.waitTime = 0.5f;
								this.startUpdate = false;
							}
						}
						return;
					}
				}
			}
			// Idle: no slot is animating.
			for (int i = 0; i < this.missionHolder.Length; i++)
			{
				if (this.mission[i] != null)
				{
					if (!this.missionHolder[i].bg.gameObject.activeSelf)
					{
						this.actualizeMissionTexts(i, true);
						this.missionHolder[i].bg.gameObject.SetActive(true);
					}
					this.missionHolder[i].skipButton.gameObject.SetActive(true);
					// Skip buttons are placed at depth 1 by translating by the difference.
					this.missionHolder[i].skipButton.Translate(0f, 0f, 1f - this.missionHolder[i].skipButton.localPosition.z);
				}
			}
			this.startMissionUpdating = false;
			if (!this.missionUpdated)
			{
				this.missionUpdated = true;
			}
			// Completed types are allowed again, and their levels move to the band above
			// alowMissionLevel with the same formula as in the slide stage.
			while (completedMisiionIndex.Count > 0)
			{
				int index = this.completedMisiionIndex.Pop();
				this.missionAllowed[index] = true;
				this.missionLevels[index] = this.missionLevels[index] % 3 + 3 * (1 + this.alowMissionLevel / 3);
			}
		}

		/// <summary>
		/// UI references and state for one mission slot.
		/// </summary>
		public class MissionHolder
		{
			/// <summary>
			/// Slot background that update and stopMissionsUpdating translate; startDelay, reset
			/// and start replay its entry movement.
			/// </summary>
			public TransformXMove bg;

			public tk2dTextMesh desc;

			public tk2dTextMesh reward;

			/// <summary>
			/// True while the slot waits for, or plays, its finish or skip animation in update.
			/// </summary>
			public bool updating;

			/// <summary>
			/// -1 for a mission in progress, 0 when nothing is owed or the mission was skipped, and
			/// more than 0 for an unpaid reward.
			/// </summary>
			public int getReward;

			/// <summary>
			/// Type number, 0 to 33, of the mission on this slot.
			/// </summary>
			public int missionIndex;

			public tk2dSprite ico;

			public Transform coinSprite;

			/// <summary>
			/// Hint button, shown only when the hint is enabled.
			/// </summary>
			public AplhaBlick button;

			/// <summary>
			/// Hint label: "?" or the shop label.
			/// </summary>
			public tk2dTextMesh txt;

			/// <summary>
			/// Set once checkInGame has reported this slot's completion.
			/// </summary>
			public bool seeInGame;

			/// <summary>
			/// Marks a skip, so no coins are paid and update goes straight to the slide stage.
			/// </summary>
			public bool skiped;

			/// <summary>
			/// Skip control, hidden by checkAllMissions and shown by update when idle.
			/// </summary>
			public Transform skipButton;
		}
	}
}
