

/*
 * Pairs a friend-relation DTO with a selected flag; the constructor stores only the DTO, so
 * selected starts false.
 */
using Common.Operations;
using Common.Operations.DataTransferObjects;

using Obravel.Operations;

public class FriendWrapper
{
    public Common.Operations.DataTransferObjects.FriendRelationDTO dto;
    public bool selected;

    public FriendWrapper(Common.Operations.DataTransferObjects.FriendRelationDTO _dto)
    {
        dto = _dto;
    }   
}
