/*
 * Holds the client's custom operations and routes events the server pushes to handlers by event
 * code. The operations object is created on first access and kept in a static field. Events use a
 * static map from byte code to a multicast delegate, which the subscribe methods combine and split
 * and RaiseEvent invokes.
 */
using System;
using System.Collections.Generic;
using Obravel.Logger;

public static class CustomNetwork
{
    #region Operations

    private static Common.Operations.CustomOperations.Operations _operations;

    // Created on first use: the operations hook into PhotonPeerListener.Instance when they are built.
    public static Common.Operations.CustomOperations.Operations Operations
    {
        get { return _operations ?? (_operations = new Common.Operations.CustomOperations.Operations()); }
    }

    #endregion

    #region Events

    private static readonly Dictionary<byte, Action<Dictionary<byte, object>>> _eventSubscriptions = new Dictionary<byte, Action<Dictionary<byte, object>>>();

    public static void AddEventSubscription(CustomEventCode code, Action<Dictionary<byte, object>> handler)
    {
        Action<Dictionary<byte, object>> handlers;
        // TryGetValue leaves handlers null for a new code, and null + handler is just handler, so
        // the first subscription needs no special case. Subscribing the same handler twice makes
        // it run twice.
        _eventSubscriptions.TryGetValue((byte)code, out handlers);
        _eventSubscriptions[(byte)code] = handlers + handler;
    }

    public static void UnsubscribeEvent(CustomEventCode code, Action<Dictionary<byte, object>> handler)
    {
        Action<Dictionary<byte, object>> handlers;
        if (_eventSubscriptions.TryGetValue((byte)code, out handlers))
        {
            // Delegate subtraction removes the last added copy of handler. Removing the only one
            // leaves the key mapped to null, which RaiseEvent treats as having no subscriber.
            _eventSubscriptions[(byte)code] = handlers - handler;
        }
    }

    // Called by PhotonPeerListener for each event the server pushes.
    public static void RaiseEvent(byte code, Dictionary<byte, object> parameters)
    {
        Action<Dictionary<byte, object>> handlers;
        if (_eventSubscriptions.TryGetValue(code, out handlers) && handlers != null)
        {
            handlers(parameters);
        }
        else
        {
            Log.d("[CustomNetwork] event {0} has no subscriber", code);
        }
    }

    #endregion
}
