/*
 * Wraps a campaign fighter DTO as a FighterInfo, and GetDTO casts the stored base DTO back to the
 * campaign type.
 */
using Assets.Scripts.User;
using Common.Operations.DataTransferObjects;

public class CampaignFighterInfo : FighterInfo
{
	public byte tierID;

    public CampaignFighterInfo(CampaignFighterSimpleDTO dto)
        : base(dto)
	{
    }

    public CampaignFighterSimpleDTO GetDTO()
    {
        return (CampaignFighterSimpleDTO)fighterSimpleDTO;
    }
}
