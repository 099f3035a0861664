/*
 * A plain record of one chat message: sender, receiver id, send time and text. The constructor
 * sets all four, and they stay publicly writable.
 */
using UnityEngine;
using System;

public class ChatData {
    public User sender;
    public int receiverID;
    public DateTime timeSent;
    public string message;

    public ChatData(User _sender, int _receiver, DateTime _time, string _message)
    {
        sender = _sender;
        receiverID = _receiver;
        timeSent = _time;
        message = _message;
    }
}
