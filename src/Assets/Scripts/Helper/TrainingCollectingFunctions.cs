/*
 * Sends the server requests that collect a finished training or end a fighter's training or
 * resting early, and prices the early end from the seconds left. Each request reports through an
 * optional Action<bool>: true once the server answers, and false after an error popup has been
 * shown.
 */
using System;
using Assets.Scripts.Helper;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations.RequestAndResponse;
using Common.Types;
using Obravel.Common;
using Obravel.Storage;
using Assets.Scripts.User;

/// <summary>
/// Collecting finished trainings and finishing trainings or resting early, for a fee.
/// </summary>
public static class TrainingCollectingFunctions
{
	#region Collect

	public static void ShowCompletedTraining(long fighterId, Action<bool> callback = null)
	{
		// The training is looked up by the FIGHTER component and the fighter id. It must exist,
		// because the other overload reads its trainingDto.
		ShowCompletedTraining(Singleton<TrainingHelper>.Instance.GetTraining(TrainingComponent.FIGHTER, fighterId), callback);
	}

	// The answer's change set deletes the training (TrainingHelper.DeleteTraining), which shows its results.
	public static void ShowCompletedTraining(TrainingHelper.TimingModel timingModel, Action<bool> callback = null)
	{
		// Only the fighter id goes into the request; success and failure each reach the callback
		// exactly once.
		CustomNetwork.Operations.FinishTrainingOp.SendRequest(response =>
		{
			if (callback != null) callback(true);
		}, new FinishTrainingRequest(timingModel.trainingDto.FighterId), errorCode =>
		{
			OperationErrorHandler.SimpleMessageShowPopup(errorCode);
			if (callback != null) callback(false);
		}, null);
	}

	#endregion

	#region Early finish

	public static ItemIdCount CalculateFighterInterruptCost(long fighterId)
	{
		return CalculateInterruptCost(Singleton<TrainingHelper>.Instance.GetTimeToFinish(fighterId));
	}

	public static ItemIdCount CalculateTrainerInterruptCost(short trainerId)
	{
		return CalculateInterruptCost(Singleton<TrainingHelper>.Instance.GetTimeToTrainerFinish(trainerId));
	}

	public static ItemIdCount CalculateItemInterruptCost(long itemId)
	{
		return CalculateInterruptCost(Singleton<TrainingHelper>.Instance.GetTimeToItemFinish(itemId));
	}

	private static ItemIdCount CalculateInterruptCost(int secondsLeft)
	{
		// Negative seconds, from an overdue timer, are clamped to 0. For example, -30 is priced as
		// 0 seconds left.
		return Common.Helpers.TrainingHelper.GetTrainingSpendItem(Storage.GetGrid<TrainingTypeGSI>(), Math.Max(0, secondsLeft));
	}

	// The fee is taken by the answer's change set, which also deletes a finished training (and shows its results).
	public static void EarlyRecoverFighter(FighterInfo fighter, Action<bool> callback)
	{
		// The loading animation is shown before the request, and done hides it on both paths,
		// because fail also ends in done(false).
		Singleton<PopupSystem>.Instance.ShowLoadingAnimation();
		Action<bool> done = success =>
		{
			Singleton<PopupSystem>.Instance.HideLoadingAnimation();
			if (callback != null) callback(success);
		};
		Action<short> fail = errorCode =>
		{
			OperationErrorHandler.SimpleMessageShowPopup(errorCode);
			done(false);
		};

		// Any fighter who is not training takes the resting branch.
		if (fighter.IsTraining)
		{
			CustomNetwork.Operations.CompleteTrainingOp.SendRequest(response => done(true), new CompleteTrainingRequest(fighter.ID), errorCode => fail(errorCode), null);
		}
		else
		{
			CustomNetwork.Operations.CompleteRestingOp.SendRequest(response =>
			{
				// Only the resting branch updates a local helper here, and it does so before done,
				// so a callback that refreshes already sees RestingHelper updated.
				Singleton<RestingHelper>.Instance.CompleteResting(fighter.ID);
				done(true);
			}, new CompleteRestingRequest(fighter.ID), errorCode => fail(errorCode), null);
		}
	}

	#endregion
}
