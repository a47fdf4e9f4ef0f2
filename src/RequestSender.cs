/*
 * Runs one UnityEngine WWW request at a time in a single static slot and remembers the MenuButton
 * that asked. When a Poll method finds the request done, it hands the reply text to that button
 * through the Notify method that Poll method picks. All Begin methods share the same two fields,
 * so any Poll method completes whatever request is pending, and callers keep Begin and Poll paired
 * and poll until the reply arrives. The Forward and Dispatch methods skip the network and pass the
 * given text straight to the handler.
 */
using UnityEngine;

internal class RequestSender
{
	/// <summary>
	/// The only slot for an in-flight request; null means idle, and a Poll method sets it back to
	/// null once the download finishes.
	/// </summary>
	public static WWW PendingRequest;

	/// <summary>
	/// Stays set after delivery; each Begin, Forward or Dispatch call replaces it.
	/// </summary>
	public static MenuButton ResponseHandler;

	public static void BeginPowerRequest(string url, MenuButton handler)
	{
		// If a request is still pending, a fixed text goes to SharedStateSyncer before the slot is
		// overwritten; the older request's reply then never reaches its button.
		if (RequestSender.PendingRequest != null)
		{
			SharedStateSyncer.SyncSharedSlot110("Sức Mạnh : ");
		}
		RequestSender.PendingRequest = new WWW(url);
		RequestSender.ResponseHandler = handler;
	}

	public static void PollPowerRequest()
	{
		// Returns at once while nothing is pending or the download is still running, so it is
		// meant to be called repeatedly.
		if (RequestSender.PendingRequest != null && RequestSender.PendingRequest.isDone)
		{
			string text = string.Empty;
			// A null or empty error counts as success; any other error leaves text as an empty
			// string, so the button never receives null.
			if (RequestSender.PendingRequest.error == null || RequestSender.PendingRequest.error.Equals(string.Empty))
			{
				text = RequestSender.PendingRequest.text;
			}
			// Cleared before the handler runs, so the handler can begin a new request from its
			// callback without that request being wiped.
			RequestSender.PendingRequest = null;
			if (RequestSender.ResponseHandler != null)
			{
				RequestSender.ResponseHandler.NotifyChanged(text);
			}
		}
	}

	public static void DispatchUrlNow(string url, MenuButton handler)
	{
		// The handler is stored even when url is null, so a later Poll call delivers to it; with a
		// non-null url the handler must not be null.
		RequestSender.ResponseHandler = handler;
		if (url != null)
		{
			handler.NotifyReceived(url);
		}
	}

	public static void BeginAccountRequest(string url, MenuButton handler)
	{
		if (RequestSender.PendingRequest != null)
		{
			SharedStateSyncer.SyncSharedSlot116("acc");
		}
		RequestSender.PendingRequest = new WWW(url);
		RequestSender.ResponseHandler = handler;
	}

	public static void PollAccountRequest()
	{
		if (RequestSender.PendingRequest != null && RequestSender.PendingRequest.isDone)
		{
			string text = string.Empty;
			if (RequestSender.PendingRequest.error == null || RequestSender.PendingRequest.error.Equals(string.Empty))
			{
				text = RequestSender.PendingRequest.text;
			}
			RequestSender.PendingRequest = null;
			if (RequestSender.ResponseHandler != null)
			{
				RequestSender.ResponseHandler.NotifyOpened(text);
			}
		}
	}

	public static void ForwardGenericNow(string url, MenuButton handler)
	{
		RequestSender.ResponseHandler = handler;
		if (url != null)
		{
			handler.NotifyUpdated(url);
		}
	}

	public static void BeginByteCountRequest(string url, MenuButton handler)
	{
		if (RequestSender.PendingRequest != null)
		{
			SharedStateSyncer.SyncSharedSlot066(" bytes");
		}
		RequestSender.PendingRequest = new WWW(url);
		RequestSender.ResponseHandler = handler;
	}

	public static void BeginSeparatedRequest(string url, MenuButton handler)
	{
		if (RequestSender.PendingRequest != null)
		{
			SharedStateSyncer.SyncSharedSlot012(": ");
		}
		RequestSender.PendingRequest = new WWW(url);
		RequestSender.ResponseHandler = handler;
	}

	public static void BeginAtRequest(string url, MenuButton handler)
	{
		if (RequestSender.PendingRequest != null)
		{
			SharedStateSyncer.SyncSharedSlot023("@");
		}
		RequestSender.PendingRequest = new WWW(url);
		RequestSender.ResponseHandler = handler;
	}

	/// <summary>
	/// Same steps as PollPowerRequest but delivers through NotifyUpdated, whichever Begin method
	/// filled the slot.
	/// </summary>
	public static void PollGenericRequest()
	{
		if (RequestSender.PendingRequest != null && RequestSender.PendingRequest.isDone)
		{
			string text = string.Empty;
			if (RequestSender.PendingRequest.error == null || RequestSender.PendingRequest.error.Equals(string.Empty))
			{
				text = RequestSender.PendingRequest.text;
			}
			RequestSender.PendingRequest = null;
			if (RequestSender.ResponseHandler != null)
			{
				RequestSender.ResponseHandler.NotifyUpdated(text);
			}
		}
	}

	public static void ForwardItemNow(string url, MenuButton handler)
	{
		RequestSender.ResponseHandler = handler;
		if (url != null)
		{
			handler.NotifySelected(url);
		}
	}

	public static void ForwardChatNow(string url, MenuButton handler)
	{
		RequestSender.ResponseHandler = handler;
		if (url != null)
		{
			handler.NotifyConfirmed(url);
		}
	}

	public static void BeginChatRequest(string url, MenuButton handler)
	{
		if (RequestSender.PendingRequest != null)
		{
			SharedStateSyncer.SyncSharedSlot119("Chat");
		}
		RequestSender.PendingRequest = new WWW(url);
		RequestSender.ResponseHandler = handler;
	}

	public static void ForwardBusyNow(string url, MenuButton handler)
	{
		RequestSender.ResponseHandler = handler;
		if (url != null)
		{
			handler.NotifyPaused(url);
		}
	}

	public static void BeginBusyRequest(string url, MenuButton handler)
	{
		if (RequestSender.PendingRequest != null)
		{
			SharedStateSyncer.SyncSharedSlot048("GET HTTP BUSY");
		}
		RequestSender.PendingRequest = new WWW(url);
		RequestSender.ResponseHandler = handler;
	}

	public static void ForwardPowerNow(string url, MenuButton handler)
	{
		RequestSender.ResponseHandler = handler;
		if (url != null)
		{
			handler.NotifyChanged(url);
		}
	}

	/// <summary>
	/// Follows the same slot rules as the other Begin methods; only the text passed to
	/// SharedStateSyncer and the slot method called differ.
	/// </summary>
	public static void BeginInventoryEmptyRequest(string url, MenuButton handler)
	{
		if (RequestSender.PendingRequest != null)
		{
			SharedStateSyncer.SyncSharedSlot048("Không có bông tai trong Hành trang");
		}
		RequestSender.PendingRequest = new WWW(url);
		RequestSender.ResponseHandler = handler;
	}
}
