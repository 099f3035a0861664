/*
 * Builds and animates the two fighter avatars shown in a gym-versus-gym fight, one under each
 * anchor. Init creates both as black silhouettes, and UpdateAvatar later swaps one side for a lit
 * model, scales its anchor in and plays a punch. FighterBuilder hands each new model's
 * UI_Fighter_Animation back through a callback, and the class stores it in playerRemote or
 * opponentRemote. The punch, guard, visibility and fade methods all use those stored controllers
 * or avatars, so they need the matching avatar to have been built first. The popped fields record
 * each anchor's last scale tween, so repeated pop requests do not replay it.
 */
using System.Collections;
using Common.Operations.DataTransferObjects;
using UnityEngine;

public class GVSG_AvatarHandler : MonoBehaviour {

	#region FIELDS
	[SerializeField] private Cubemap avatarCubemap;
	[SerializeField] private Texture avatarFogTex;
	private GameObject playerAvatar;
	private GameObject opponentAvatar;
	[SerializeField] private Transform playerAvatarAnchor;
	[SerializeField] private Transform opponentAvatarAnchor;

	private UI_Fighter_Animation playerRemote;
	private UI_Fighter_Animation opponentRemote;
	/// <summary>
	/// Last pop state applied to each anchor: 0 until the first pop, 1 after the forward scale
	/// tween, and the requested value after a reverse tween.
	/// </summary>
	private byte playerPopped = 0;
	private byte opponentPopped = 0;

	/// <summary>
	/// Both avatars start blacked out, so PrepareAvatar receives visible = false and shows them as
	/// dark silhouettes until UpdateAvatar replaces one.
	/// </summary>
	public void Init(FighterSimpleDTO player,FighterSimpleDTO opponent){
		playerAvatar = MaterializeAvatar(playerAvatar,player,playerAvatarAnchor.transform, true, true);
		opponentAvatar = MaterializeAvatar(opponentAvatar,opponent,opponentAvatarAnchor.transform, false, true);
	}

	/// <summary>
	/// Rebuilds one side as a visible model, pops its anchor in with state 1 and queues a punch,
	/// then waits one second. If that anchor is already at state 1, PopAvatars leaves it alone.
	/// </summary>
	public IEnumerator UpdateAvatar(bool isPlayer, FighterSimpleDTO dto){
		if(isPlayer){
			playerAvatar = MaterializeAvatar(playerAvatar,dto,playerAvatarAnchor.transform, true);
			PopAvatars(1,0);
		} else {
			opponentAvatar = MaterializeAvatar(opponentAvatar,dto,opponentAvatarAnchor.transform, false);
			PopAvatars(0,1);
		}

		AvatarPunch(isPlayer);

		yield return new WaitForSeconds(1f);
		yield break;
	}

	/// <summary>
	/// Replaces the avatar passed in, so the caller must store the returned object. The builder
	/// gets a side-specific callback, which is how the animation controller for this model reaches
	/// the class.
	/// </summary>
	private GameObject MaterializeAvatar(GameObject avatar, FighterSimpleDTO dto, Transform anchor, bool isUser, bool blackedOut = false){
        Destroy(avatar);

        if (isUser)
            avatar = FighterBuilder.FighterMaterializer(dto, InstantiationSituation.UI, null, RemoteControlPlayer);
        else
            avatar = FighterBuilder.FighterMaterializer(dto, InstantiationSituation.UI, null, RemoteControlOpponent);

        avatar.transform.SetParent (anchor);
		PrepareAvatar(avatar, !blackedOut);
		return avatar;
	}

	/// <summary>
	/// Keeps the model's animation controller and sets it to non-looping, so a queued move sequence
	/// plays once.
	/// </summary>
	private void RemoteControlPlayer (UI_Fighter_Animation anim){
		playerRemote = anim;
		playerRemote.SetNonLoopingMode();
	}

	private void RemoteControlOpponent (UI_Fighter_Animation anim){
		opponentRemote = anim;
		opponentRemote.SetNonLoopingMode();
	}

	/// <summary>
	/// The int overload of Random.Range excludes its upper bound, so the first queued move is
	/// always value 1 or 2, followed by IDLE.
	/// </summary>
	private void AvatarPunch(bool isPlayer){
		if(isPlayer)
			playerRemote.SetNewQueue(new[]{(UI_Fighter_Moves)Random.Range(1,3),UI_Fighter_Moves.IDLE}, false);
		else
			opponentRemote.SetNewQueue(new[]{(UI_Fighter_Moves)Random.Range(1,3),UI_Fighter_Moves.IDLE}, false);
	}

	//remote callbacks
	public void PopAvatarsFromAnim(){
		PopAvatars(1,1);
	}

	/// <summary>
	/// A value of 0 leaves that side unchanged. A value of 1 plays the anchor's TweenScale forward,
	/// and any other positive value plays it in reverse. A side is only tweened when the value
	/// differs from its stored state. For example, after UpdateAvatar sets the player to 1,
	/// PopAvatars(2,2) reverses both anchors, and a second (2,2) does nothing.
	/// </summary>
	public void PopAvatars(byte playerPop, byte oppPop){

		if(playerPopped != playerPop && playerPop > 0) {
			if (playerPop == 1)
				playerAvatarAnchor.GetComponent<TweenScale>().PlayForward();
			else
				playerAvatarAnchor.GetComponent<TweenScale>().PlayReverse();
			playerPopped = playerPop;
		}

		if(opponentPopped != oppPop && oppPop > 0) {
			if (oppPop == 1)
				opponentAvatarAnchor.GetComponent<TweenScale>().PlayForward();
			else
				opponentAvatarAnchor.GetComponent<TweenScale>().PlayReverse();
			opponentPopped = oppPop;
		}
	}

	/// <summary>
	/// Needs both avatars to exist, so it can only run after Init.
	/// </summary>
	public void ToggleVisibility(bool active){
		playerAvatar.SetActive(active);
		opponentAvatar.SetActive(active);
	}

	public void DukesUp(){
		playerRemote.SetLayerWeight(1,1,3);
		opponentRemote.SetLayerWeight(1,1,3);
	}

	public void DukesDown(){
		playerRemote.SetLayerWeight(1,0,4);
		opponentRemote.SetLayerWeight(1,0,4);
	}

	/// <summary>
	/// Visible avatars get their mesh renderers enabled. Hidden ones get them disabled, and their
	/// skinned renderers are turned black with a darker fog. Every renderer is moved to layer 8.
	/// Only materials whose shader name contains "BPCML" receive the cubemap and fog settings.
	/// </summary>
	private void PrepareAvatar(GameObject go, bool visible){
		Util.ResetTransform(go.transform);
        go.transform.GetChild(0).localScale = Vector3.one;

		foreach(MeshRenderer mr in go.GetComponentsInChildren<MeshRenderer>())
			if(visible){
				mr.enabled = true;
				mr.gameObject.layer = 8;

				if(mr.material.shader.name.Contains("BPCML")) {
					if(avatarCubemap != null)
						mr.material.SetTexture("_Cube",avatarCubemap);
					if(avatarFogTex != null)
						mr.material.SetTexture("_FogCloudTex", avatarFogTex);
					// The position comes from this handler's transform, not from the avatar, so
					// both avatars share the same cubemap and fog placement.
					mr.material.SetVector("_CubemapPosition", new Vector4(transform.localPosition.x, -100, transform.localPosition.z, 0));
					mr.material.SetVector("_CubemapScale", new Vector4(10,10,10,1));
					mr.material.SetColor("_FogColor", (Color)new Color32(158, 170 ,184, 101));
					mr.material.SetFloat("_FogHeight", transform.localPosition.y * 2);
				}
			} else {
				mr.enabled = false;
			}

		foreach(SkinnedMeshRenderer smr in go.GetComponentsInChildren<SkinnedMeshRenderer>()){
			smr.gameObject.layer = 8;
			if(smr.material.shader.name.Contains("BPCML")) {
				if(avatarCubemap != null)
					smr.material.SetTexture("_Cube",avatarCubemap);
                if (avatarFogTex != null)
                    smr.material.SetTexture("_FogCloudTex", avatarFogTex);
                smr.material.SetVector("_CubemapPosition", new Vector4(transform.localPosition.x, -100, transform.localPosition.z, 0));
                smr.material.SetVector("_CubemapScale", new Vector4(10, 10, 10, 1));
                smr.material.SetColor("_FogColor", visible == false ? (Color)new Color32(90, 90, 90, 101) : (Color)new Color32(158, 170, 184, 101));
                smr.material.SetFloat("_FogHeight", transform.localPosition.y * 2);

				if(visible == false)
					smr.material.color = Color.black;
            }
        }
	}

	/// <summary>
	/// isUser picks which side loses: true darkens the player's avatar, knocks down the player's
	/// controller and plays the knockdown on the opponent's controller. Progress grows by twice the
	/// frame time, so the fade lasts about half a second. Each frame lerps from the already
	/// darkened colour, so the fade reaches black sooner than a straight lerp would. The fade stops
	/// early if the avatar is destroyed.
	/// </summary>
	public IEnumerator FadeToBlack(bool isUser){
        var go = !isUser ? opponentAvatar : playerAvatar;
		var winnerRemote = !isUser ? playerRemote : opponentRemote;
		var loserRemote = !isUser ? opponentRemote : playerRemote;

		loserRemote.SetNonLoopingMode();
		loserRemote.SetNewQueue(new []{ UI_Fighter_Moves.KNOCKDOWNVICTIM }, true);
		winnerRemote.SetNewQueue (new[] { UI_Fighter_Moves.KNOCKDOWN, UI_Fighter_Moves.IDLE }, false);

		float progress = 0;
		while(progress <= 1){
            if (go == null)
                yield break;

            progress += Time.deltaTime * 2;

			foreach(MeshRenderer mr in go.GetComponentsInChildren<MeshRenderer>())
				mr.material.color = Color.Lerp(mr.material.color, Color.black, progress);

			foreach(SkinnedMeshRenderer smr in go.GetComponentsInChildren<SkinnedMeshRenderer>())
				smr.material.color = Color.Lerp(smr.material.color, Color.black, progress);
      
            yield return new WaitForEndOfFrame();
		}
		yield break;
	}

	#endregion
}
