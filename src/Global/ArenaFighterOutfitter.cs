/*
 * Builds fighter models for the arena and dresses gym member placeholders with avatars. It then
 * retunes materials whose shader name contains BPCML so they pick up this object's cubemap and fog
 * settings. Arena fighters come from appearance bytes, either passed directly or extracted from
 * DTOs. Members are filled in order from eligible gym fighters or tutorial data, with random
 * avatars for any left over. SetOutfit does the shared attachment work, and HasAvatarAttached
 * makes sure each member is dressed only once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.User;
using Common.Helpers;
using Common.Operations.DataTransferObjects;
using Common.Operations.Enums;
using UnityEngine;
using Obravel.Common;

public class ArenaFighterOutfitter : MonoBehaviour
{
    GameObject playerFighterObject;
    GameObject opponentFighterObject;

    private RuntimeAnimatorController gymMemberAnimator;
    private RuntimeAnimatorController arenaFighterAnimator;

	public GameObject PlayerFighterObject
    {
        get {  return playerFighterObject; }
    }

	public GameObject OpponentFighterObject
    {
        get {  return opponentFighterObject; }
    }

    [SerializeField]
    private Cubemap customCubemap;
    [SerializeField]
    private Texture customFogMask;

    /// <summary>
    /// Pulls appearance bytes and gender from each DTO and passes them to the byte overload.
    /// </summary>
    public void OutfitFighters(FighterSimpleDTO _player, FighterSimpleDTO _opponent, bool opponentIsBoss = false)
    {
        OutfitFighters
        (
            IconManager.ExtractAppearanceFromDTO(_player), _player.FighterInfo().isMale(),
            IconManager.ExtractAppearanceFromDTO(_opponent), _opponent.FighterInfo().isMale(), opponentIsBoss
        );
    }

    public void OutfitFighters(byte[] _player, bool isPlayerMale, byte[] _opponent, bool isOpponentMale, bool opponentIsBoss = false)
    {
        // The player is built with 1 and the opponent with 2, and only the opponent can be built
        // as a boss.
        playerFighterObject = FighterBuilder.FighterMaterializerByBytes(_player, InstantiationSituation.ARENA, isPlayerMale, 1, false);
        opponentFighterObject = FighterBuilder.FighterMaterializerByBytes(_opponent, InstantiationSituation.ARENA, isOpponentMale, 2, opponentIsBoss);

        AdjustMaterial(playerFighterObject);
        AdjustMaterial(opponentFighterObject);
    }

    public void OutfitMembers()
    {
        var gymMembers = GetComponent<GymMembersManager>().GetGymMembers();

        // Only recruited fighters that are not training are shown, in the order AllFighters yields
        // them.
        var fighters = Singleton<GymManager>.Instance.Gym.AllFighters
            .Where(f => f.Value.IsRecruited && !f.Value.IsTraining)
                .Select(f => f.Value);

        var idx = 0;
        foreach(var fighter in fighters)
        {
            // Fighters beyond the number of available members are dropped.
            if(idx >= gymMembers.Count)
            {
                break;
            }

            SetMemberOutfit(fighter, gymMembers[idx]);
            idx++;
        }

        // Members with no fighter left get random avatars; with 5 members and 3 eligible fighters,
        // members 3 and 4 are randomized.
        for(int i = idx; i < gymMembers.Count; i++)
        {
            SetMemberOutfit(null, gymMembers[i]);
        }

    }

    public void OutfitTutorialMembers()
    {
        var gymMembers = GetComponent<GymMembersManager>().GetGymMembers();

        var fullTeam = Singleton<TutorialManager>.Instance.TutorialData.MemberAppearances;

        var idx = 0;
        byte[] data = null;

        foreach (KeyValuePair<long, byte[]> p in fullTeam)
        {
            if(gymMembers.Count > idx)
            {
                data = p.Value;

                // Entries with null bytes are skipped without using up a member.
                if(data != null)
                {
                    SetTutorialOutfit(p.Value, gymMembers[idx]);
                    
                    idx++;
                }
            }
        }

        // Random filling starts at fullTeam.Count, not idx. When null entries were skipped, the
        // members from idx up to fullTeam.Count are left undressed by this method.
        if(gymMembers.Count > fullTeam.Count)
        {
            for(int i = fullTeam.Count; i < gymMembers.Count; i++)
            {
                SetRandomOutfit(gymMembers[i]);
            }
        }

    }

    private void SetMemberOutfit(FighterInfo info, GymMember physical)
    {
        // A member that already carries an avatar is left as is, so repeated outfitting does not
        // stack models.
        if(physical.HasAvatarAttached())
        {
            return;
        }

        GameObject memberAvatar = null;

        if(info == null)
        {
            memberAvatar = FighterBuilder.MemberRandomizer();
        }
        else
        {
            memberAvatar = FighterBuilder.FighterMaterializer(info.fighterSimpleDTO, InstantiationSituation.GYM);
        }

        SetOutfit(memberAvatar, physical);
    }

    private void SetTutorialOutfit(byte[] appearance, GymMember physical)
    {
        if(physical.HasAvatarAttached())
        {
            return;
        }

        GameObject memberAvatar = null;
        memberAvatar = FighterBuilder.FighterMaterializerByBytes(appearance, InstantiationSituation.GYM, true);

        SetOutfit(memberAvatar, physical);
    }

    private void SetRandomOutfit(GymMember physical)
    {
        if(physical.HasAvatarAttached())
        {
            return;
        }

        GameObject memberAvatar = null;
        memberAvatar = FighterBuilder.MemberRandomizer();

        SetOutfit(memberAvatar, physical);
    }

    /// <summary>
    /// Attaches the avatar under the member's first child and raises it 0.56 along its local Y. It
    /// swaps the UI animation for the GymWalkerStandard controller loaded from Resources; the swap
    /// needs both the Animator and the loaded asset to exist.
    /// </summary>
    private void SetOutfit(GameObject memberAvatar, GymMember physical)
    {
        memberAvatar.transform.SetParent(physical.transform.GetChild(0));
        memberAvatar.transform.ResetTransform();
        memberAvatar.transform.Translate(new Vector3(0.0f, 0.56f, 0.0f));

        if(memberAvatar.GetComponent<UI_Fighter_Animation>() != null)
        {
            memberAvatar.GetComponent<UI_Fighter_Animation>().enabled = false;
        }
        
        gymMemberAnimator = (RuntimeAnimatorController) Resources.Load("GymWalkerStandard");
        if(memberAvatar.GetComponent<Animator>() != null && gymMemberAnimator != null)
        {
            memberAvatar.GetComponent<Animator>().runtimeAnimatorController = gymMemberAnimator;
        }

        physical.AvatarAttached();

        AdjustMaterial(physical.gameObject);

        // Runs after parenting, so the avatar's transforms are moved to layer 9 along with the
        // member's.
        foreach(var kid in physical.GetComponentsInChildren<Transform>())
        {
            kid.gameObject.layer = 9;
        }

        var root = memberAvatar.transform.Find("Root");
        if(root != null)
        {
            root.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    /// <summary>
    /// Only MeshRenderer components are visited, so skinned meshes are left untouched. Reading
    /// material gives each renderer its own material instance, so changes do not reach the shared
    /// asset.
    /// </summary>
    private void AdjustMaterial(GameObject parent)
    {
        var renderers = parent.GetComponentsInChildren<MeshRenderer>();

        foreach(var r in renderers)
        {
            if(r != null)
            {

                if(r.material.shader.name.Contains("BPCML"))
                {
                    // An unassigned texture leaves the material's own one in place.
                    if(customCubemap != null)
                    {
                        r.material.SetTexture("_Cube", customCubemap);
                    }

                    if(customFogMask != null)
                    {
                        r.material.SetTexture("_FogCloudTex", customFogMask);
                    }

                    // The cubemap is centered on this outfitter's world position with a fixed box
                    // size; the fog colour's alpha of 196 becomes about 0.77.
                    r.material.SetVector("_CubemapPosition", new Vector4(
                        this.transform.position.x, this.transform.position.y, this.transform.position.z, 0));
					
					r.material.SetVector("_CubemapScale", new Vector4(
						4.08f, 1.18f, 3.68f, 1));

					
					r.material.SetColor("_FogColor", new Color32(90, 100, 120, 196));
					r.material.SetFloat("_FogHeight", 25);
                }

            }
        }
    }
}
