/*
 * Puzzle variant of the stage tracker: turns score, achievement level, move counts and retries
 * into flag and time slots before the common finish path sends them.
 */
using System;
using UnityEngine;
using Cross;
using Cross.WebService;

namespace Cross.WebService
{
	public class StagePlayStatusPuzzle : StagePlayStatus
	{
		public StagePlayStatusPuzzle() : base()
		{
		}

		/// <summary>
		/// Puts the five puzzle values into the first slots the override reads, leaving every other
		/// slot null.
		/// </summary>
		public void Finish
		(
			Service.StageResultType resultType,
			int? score, int? achievement, int? usableMove, int? usedMove, int? retry,
			System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally
		)
		{
			this.Finish
			(
				resultType,
				null, null,
				score, achievement, usableMove, usedMove, retry, null, null, null,
				null, null, null, null, null, null, null, null, null, null,
				null, null, null, null, null, null, null, null, null, null,
				success, failure, @finally
			);
		}

		public override void Finish
		(
			Service.StageResultType resultType,
			string string02, string string03,
			int? score, int? achievement, int? usableMove, int? usedMove, int? retry, int? int08, int? int09, int? int10,
			int? int11, int? int12, int? int13, int? int14, int? int15, int? int16, int? int17, int? int18, int? int19, int? int20,
			int? int21, int? int22, int? int23, int? int24, int? int25, int? int26, int? int27, int? int28, int? int29, int? int30,
			System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally
		)
		{
			// Achievement 1, 2 or 3 sets one bronze, silver or gold flag; null or any other value
			// leaves all three 0.
			int bronze = (achievement == 1) ? 1 : 0;
			int silver = (achievement == 2) ? 1 : 0;
			int gold = (achievement == 3) ? 1 : 0;

			int int01 = 0;
			int int02 = 0;
			int int03 = 0;
			int int04 = (int)this.time;
			int int05 = 0;
			int int06 = 0;
			int int07 = 0;
			// One of int01 to int03 flags the outcome and the matching int05 to int07 repeats the
			// seconds, e.g. Failure after 45.6 s gives int02 1, int04 45 and int06 45; None sets
			// no flag.
			switch (resultType)
			{
				case Service.StageResultType.Success: int01 = 1; int05 = int04; break;
				case Service.StageResultType.Failure: int02 = 1; int06 = int04; break;
				case Service.StageResultType.Interruption: int03 = 1; int07 = int04; break;
			}

			// Values shift two places: int01 lands in the base int03 slot, so the common row holds
			// the outcome flags in int03 to int05, seconds in int06 to int09, score in int10,
			// medals in int11 to int13, then retry, usableMove and usedMove. The caller's int08 to
			// int16 are dropped.
			base.Finish
			(
				resultType, string02, string03,
				int01, int02, int03, int04, int05, int06, int07, score, bronze, silver, gold, retry, usableMove, usedMove, int17, int18, int19, int20,
				int21, int22, int23, int24, int25, int26, int27, int28, int29, int30,
				success, failure, @finally
			);
		}

		protected override void FinishExecute
		(
			Service.StageResultType resultType,
			string string02, string string03,
			int? int03, int? int04, int? int05, int? int06, int? int07, int? int08, int? int09, int? int10,
			int? int11, int? int12, int? int13, int? int14, int? int15, int? int16, int? int17, int? int18, int? int19, int? int20,
			int? int21, int? int22, int? int23, int? int24, int? int25, int? int26, int? int27, int? int28, int? int29, int? int30,
			System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally
		)
		{
			// Base slots int11 to int13 are the medal flags, sent as the stage play extras; the
			// callbacks go only to the common history row.
			this.AddStageHistoryPlay(resultType, int11, int12, int13, null, null, null, null, null);
		}
	}
}
