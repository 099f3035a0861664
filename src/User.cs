/// <summary>
/// Plain data holder for a user's name, gym, picture, connection method and authorization level.
/// </summary>
public class User
{
    public string fullName, gymName, connectionMethod;
    public UnityEngine.Texture2D profilePicture;

    public int gymID;
    public Common.Enums.UserAuthorizationLevel iAm;
}
