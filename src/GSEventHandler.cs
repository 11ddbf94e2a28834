/*
 * Handles game server callbacks. Check data passes purchase records to a Facebook payment system
 * if one is set up, moves mobile store validation on by one item, and updates the messages count.
 * Tournament lists and reconnects go to the game controller's tournaments object, and only when
 * the controller and that object exist.
 */
using System.Collections.Generic;
using M3Tournaments;
using UnityEngine;

public class GSEventHandler : IGameServerEventHandler, IEventHandler
{
	public void OnCheckDataReceived(CheckData checkData)
	{
		OnNewFBPaymentsReceived(checkData.payments);
		ValidateNextIAP();
		// The badge count is requests plus gifts, so 3 requests and 2 gifts give 5.
		int newValue = checkData.requests + checkData.gifts;
		SimpleMonoSingleton<MessagesManager>.Instance.UpdateMessagesCount(newValue);
	}

	public void OnM3TournamentDataReceived(List<M3TournamentDTO> m3Tournaments)
	{
		// Every object on this path is checked first, so an early callback or a null list is
		// ignored instead of throwing.
		if (MonoSingleton<GameController>.HasInstance && MonoSingleton<GameController>.Instance.M3Tournaments != null && m3Tournaments != null)
		{
			MonoSingleton<GameController>.Instance.M3Tournaments.UpdateTournaments(m3Tournaments);
		}
	}

	public void OnGameServerTimerUpdated()
	{
	}

	public void ConnectionStatusChanged(bool isConnected)
	{
		// A disconnect does nothing; only a new connection notifies tournaments.
		if (isConnected && MonoSingleton<GameController>.HasInstance && MonoSingleton<GameController>.Instance.M3Tournaments != null)
		{
			MonoSingleton<GameController>.Instance.M3Tournaments.OnConnected();
		}
	}

	private void OnNewFBPaymentsReceived(List<FBPaymentDTO> paymentsData)
	{
		if (!MonoSingleton<IapController>.HasInstance)
		{
			return;
		}
		// The "as" cast gives null when the active payment system is not the Facebook one, so
		// those records are then dropped.
		FBPaymentSystem fBPaymentSystem = MonoSingleton<IapController>.Instance.PaymentSystem as FBPaymentSystem;
		if (fBPaymentSystem != null && fBPaymentSystem.IsInitialized())
		{
			fBPaymentSystem.CheckPaymentsOnServer(paymentsData);
		}
	}

	private void ValidateNextIAP()
	{
		if (!MonoSingleton<IapController>.HasInstance)
		{
			return;
		}
		MobileStorePaymentSystem mobileStorePaymentSystem = MonoSingleton<IapController>.Instance.PaymentSystem as MobileStorePaymentSystem;
		if (mobileStorePaymentSystem != null)
		{
			mobileStorePaymentSystem.ValidateNext();
		}
	}
}
