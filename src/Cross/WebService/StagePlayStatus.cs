/*
 * Times one stage play on a Unity component and reports how it ended to the web service. Play
 * resets the stage id, version, timer and flags and hooks Timer into the update delegate that
 * Update runs each frame, so elapsed seconds grow only while Timer is subscribed. Finish sends the
 * subclass's record through FinishExecute and then a common history row, and Interruption sends an
 * interruption record; both report only while play is true, so one play yields at most one report.
 */
using System;
using UnityEngine;
using Cross.WebService;
using Cross;

namespace Cross.WebService
{
	public abstract class StagePlayStatus : MonoBehaviour
	{
		protected int stageId;
		protected int stageVer;
		protected float time;
		/// <summary>
		/// Per-frame work; Timer is the only method added to it here, and Finish sets it to null to
		/// stop timing.
		/// </summary>
		protected System.Action update;
		protected bool interruption;
		protected bool play;

		/// <summary>
		/// Subclass hook that posts its own record, given the same values as the common history
		/// row.
		/// </summary>
		protected abstract void FinishExecute
		(
			Service.StageResultType resultType,
			string string02, string string03,
			int? int03, int? int04, int? int05, int? int06, int? int07, int? int08, int? int09, int? int10,
			int? int11, int? int12, int? int13, int? int14, int? int15, int? int16, int? int17, int? int18, int? int19, int? int20,
			int? int21, int? int22, int? int23, int? int24, int? int25, int? int26, int? int27, int? int28, int? int29, int? int30,
			System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally
		);

		protected StagePlayStatus() : base()
		{
		}

		public virtual void Play(int stageId, int stageVer)
		{
			this.stageId = stageId;
			this.stageVer = stageVer;
			this.time = 0.0f;
			this.interruption = false;
			// Removing before adding keeps Timer subscribed once even if Play runs again mid-play;
			// Resume does the same.
			this.update -= this.Timer;
			this.update += this.Timer;
			this.play = true;
		}

		private void Update()
		{
			if(null != this.update) this.update();
		}

		private void Timer()
		{
			// Seconds accumulate as a float and are truncated when sent, e.g. 12.8 becomes 12.
			this.time += Time.deltaTime;
		}

		public void Pause()
		{
			this.update -= this.Timer;
		}

		public void Resume()
		{
			this.update -= this.Timer;
			this.update += this.Timer;
		}

		protected virtual void AddStageHistoryPlay
		(
			Service.StageResultType resultType,
			int? int01, int? int02, int? int03, int? int04, int? int05,
			System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally
		)
		{
			Service.AddStageHistoryPlay(this.stageId, this.stageVer, (int)this.time, resultType, int01, int02, int03, int04, int05, success, failure, @finally);
		}

		protected virtual void InsertCommonHistory
		(
			string string02, string string03,
			int? int03, int? int04, int? int05, int? int06, int? int07, int? int08, int? int09, int? int10,
			int? int11, int? int12, int? int13, int? int14, int? int15, int? int16, int? int17, int? int18, int? int19, int? int20,
			int? int21, int? int22, int? int23, int? int24, int? int25, int? int26, int? int27, int? int28, int? int29, int? int30,
			System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally
		)
		{
			// Slot layout: type 1, the player's generateId in string01, and stageId and stageVer
			// in int01 and int02. Caller values fill string02, string03 and int03 on.
			Service.InsertCommonHistory
			(
				1, Utility.GenerateId, string02, string03, this.stageId, this.stageVer, int03, int04, int05, int06, int07, int08, int09, int10,
				int11, int12, int13, int14, int15, int16, int17, int18, int19, int20,
				int21, int22, int23, int24, int25, int26, int27, int28, int29, int30,
				success, failure, @finally
			);
		}

		public virtual void Finish
		(
			Service.StageResultType resultType,
			string string02, string string03,
			int? int03, int? int04, int? int05, int? int06, int? int07, int? int08, int? int09, int? int10,
			int? int11, int? int12, int? int13, int? int14, int? int15, int? int16, int? int17, int? int18, int? int19, int? int20,
			int? int21, int? int22, int? int23, int? int24, int? int25, int? int26, int? int27, int? int28, int? int29, int? int30,
			System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally
		)
		{
			if (this.play == false) return;
			
			this.play = false;
			this.update = null;
			this.FinishExecute
			(
				resultType,
				string02, string03, int03, int04, int05, int06, int07, int08, int09, int10,
				int11, int12, int13, int14, int15, int16, int17, int18, int19, int20,
				int21, int22, int23, int24, int25, int26, int27, int28, int29, int30,
				success, failure, @finally
			);
			this.InsertCommonHistory
			(
				string02, string03, int03, int04, int05, int06, int07, int08, int09, int10,
				int11, int12, int13, int14, int15, int16, int17, int18, int19, int20,
				int21, int22, int23, int24, int25, int26, int27, int28, int29, int30,
				success, failure, @finally
			);
		}

		public virtual void Interruption()
		{
			if (this.play == false) return;
			
			this.play = false;
			// Play is already false on any repeat call, so after Finish or one interruption report
			// nothing more is sent.
			if(this.interruption) return;
			
			this.interruption = true;
			// Sent with zeros in all five extra slots and no callbacks; the update delegate is
			// left as it is.
			Service.AddStageHistoryPlay(this.stageId, this.stageVer, (int)this.time, Service.StageResultType.Interruption, 0, 0, 0, 0, 0, null, null, null);
		}

		/// <summary>
		/// Destroy, disable and quit during a play all route here; only the first one reports.
		/// </summary>
		private void OnDestroy() { this.Interruption(); }

		private void OnDisable() { this.Interruption(); }

		private void OnApplicationQuit() { this.Interruption(); }
	}
}
