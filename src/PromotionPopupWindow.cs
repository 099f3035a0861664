/*
 * Fills the promotion popup with the fighter's full name, the new league and the fighter's face
 * icon.
 */
using UnityEngine;
using Common.Operations.DataTransferObjects;

public class PromotionPopupWindow : PopupBase
{
    [SerializeField]
    private UITexture portrait;
    [SerializeField]
    private UILabel fighterName;
    [SerializeField]
    private UILabel leagueName;
    [SerializeField]
    private UISprite oldIcon;
    [SerializeField]
    private UISprite newIcon;

	// Use this for initialization
    public void Init(PromotionData _message)
    {
        base.Init(_message);

        fighterName.text = _message.fighter.fighterSimpleDTO.Info.GetFighterInfo().GetFullname();
        // The league enum name is lowercased with underscores turned into spaces, so a name like
        // A_B shows as "a b".
        leagueName.text = _message.newLeague.ToString().ToLower().Replace('_', ' ');
        portrait.mainTexture = Singleton<IconManager>.Instance.GetIcon(IconType.FighterFace, _message.fighter.ID);
    }
}
