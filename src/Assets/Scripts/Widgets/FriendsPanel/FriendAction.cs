// What a click on a FriendItem asks of the friends screen.
public enum FriendAction
{
    DEFAULT,
    ACCEPT_REQUEST,
    DECLINE_REQUEST
}
