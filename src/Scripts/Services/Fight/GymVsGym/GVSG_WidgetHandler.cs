/*
 * Builds and drives the fighter widgets for both sides of a gym-versus-gym fight, placing one
 * prefab instance per fighter into each side's grid and keeping them in two lists that the
 * counting and lookup methods read. Widgets report defeats through DefeatedQueue to the fight
 * component on the same object. One waving loop pulses the player's undefeated widgets while
 * waitingForUser stays true, and ReviveAll restarts that loop in forced mode and revives defeated
 * widgets on both sides.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.User;
using UnityEngine;

public class GVSG_WidgetHandler : MonoBehaviour {

	#region FIELDS
	[SerializeField] private UIGrid PlayerWidgetsGrid;
	[SerializeField] private UIGrid OpponentsWidgetsGrid;
	[SerializeField] private GymVSGymFighterWidget fighterWidgetPrefab;

	private List<GymVSGymFighterWidget> playerFightersWidgets = new List<GymVSGymFighterWidget>();
	private List<GymVSGymFighterWidget> opponentFightersWidgets = new List<GymVSGymFighterWidget>();

	/// <summary>
	/// waitingForUser keeps the wave loop alive, waveStarted stops a second loop from starting, and
	/// reviving lets TriggerWaving replace a loop that is already running.
	/// </summary>
	private bool waitingForUser = true;
	private bool waveStarted = false;
	public bool acing;
	private bool reviving = false;
	public bool firstWave = true;

	public void ReviveAll(){
		reviving = true;
		acing = false;
		TriggerWaving(true);
        GetComponent<GVSG_AvatarHandler>().PopAvatars(1, 1);
        StartCoroutine(RevivingCoroutine());
		GetComponent<GymVsGymFight>().UpdateState(GymVsGymState.USER_CHOOSING);

        GetComponent<Animator>().SetTrigger("reappear");
	}

    /// <summary>
    /// Union merges both sides' defeated widgets, so no widget is revived twice. Every revive runs
    /// before the first yield, so the whole pass finishes in a single step.
    /// </summary>
    private IEnumerator RevivingCoroutine() {
        foreach (var gvgWidget in playerFightersWidgets.FindAll(o => o.IsDefeated).Union(opponentFightersWidgets.FindAll(o => o.IsDefeated))) {
            Debug.LogWarning("REVIVING " + gvgWidget.Fighter.ID);
            gvgWidget.CallForRevive();
        }

        yield break;
    }
	#endregion

	#region METHODS

	/// <summary>
	/// List order follows input order, which is what GetWidget indexes by. The grids are enabled
	/// only after all children are added, so their layout includes every widget.
	/// </summary>
	public void GenerateWidgets(List<KeyValuePair<long, FighterInfo>> playerFighters, List<KeyValuePair<long, FighterInfo>> opponentFighters, Action<GymVSGymFighterWidget> clickAction, Action<GymVSGymFighterWidget> infoAction){
		foreach(KeyValuePair<long, FighterInfo> dto in playerFighters){
			GymVSGymFighterWidget fighter = NGUITools.AddChild(PlayerWidgetsGrid.gameObject,fighterWidgetPrefab.gameObject).GetComponent<GymVSGymFighterWidget>();
			fighter.Init(dto.Value, true, clickAction, DefeatedQueue, infoAction);

			playerFightersWidgets.Add(fighter);
		}

		foreach(KeyValuePair<long, FighterInfo> dto in opponentFighters){
			GymVSGymFighterWidget fighter = NGUITools.AddChild(OpponentsWidgetsGrid.gameObject,fighterWidgetPrefab.gameObject).GetComponent<GymVSGymFighterWidget>();
			fighter.Init(dto.Value, false, clickAction, DefeatedQueue, infoAction);

			opponentFightersWidgets.Add(fighter);
		}
		PlayerWidgetsGrid.enabled = true;
		OpponentsWidgetsGrid.enabled = true;
		
		foreach(GymVSGymFighterWidget widget in playerFightersWidgets) StartCoroutine(widget.UpdateYPos(true));
		foreach(GymVSGymFighterWidget widget in opponentFightersWidgets) StartCoroutine(widget.UpdateYPos(false));
	}

	public void ReigniteSelected(long selectedPlayer, long selectedOpponent){
		GymVSGymFighterWidget widget = playerFightersWidgets.Find(o => o.Fighter.ID == selectedPlayer);
		if(widget != null)
			widget.Highlight(true, false);

		widget = opponentFightersWidgets.Find(o => o.Fighter.ID == selectedOpponent);
		if(widget != null)
			widget.Highlight(true, false);
	}

	/// <summary>
	/// With no loop running, this starts an unforced one. During a revive, StopAllCoroutines also
	/// halts any UpdateYPos coroutines on this component. Otherwise only the flag changes, and
	/// false ends the loop after its current wait.
	/// </summary>
	public void TriggerWaving(bool active){
		waitingForUser = active;
		if(!waveStarted ) StartCoroutine(WaveElements(false));
		else if(reviving){
			StopAllCoroutines();
			StartCoroutine(WaveElements(true));
		}
	}

	#endregion

	#region IENUMERATORS

	IEnumerator WaveElements(bool force){
		waveStarted = true;
		while(waitingForUser){
			// force ignores acing. Each undefeated widget waits 0.15 s after its toggle, so four
			// alive widgets take 0.6 s before the 3 s pause.
			if(!acing || force){
				foreach(GymVSGymFighterWidget widget in playerFightersWidgets){
					if(!widget.IsDefeated){
						widget.GetComponent<TweenScale>().Toggle();
                        if (firstWave)
                        {
                            widget.initialWaveGlow.ResetToBeginning();
                            widget.initialWaveGlow.PlayForward();
                        }
						yield return new WaitForSeconds(0.15f);
					}
				}
			}
			yield return new WaitForSeconds(3f);
		}
		// These are reset only when the loop exits normally. A stopped loop leaves waveStarted
		// true until the replacement loop sets it again anyway.
		reviving = false;
		waveStarted = false;
		yield break;
	}

	/// <summary>
	/// Makes a single staggered pass over the opponent's undefeated widgets, with no repeat loop.
	/// </summary>
	IEnumerator WaveOpponentElements(){
		foreach(GymVSGymFighterWidget widget in opponentFightersWidgets){
			if(!widget.IsDefeated){
				widget.GetComponent<TweenScale>().Toggle();
				yield return new WaitForSeconds(0.15f);
			}
		}
		yield break;
	}

	#endregion

	#region GET/SET METHODS

	public int UserDefCount(){ return playerFightersWidgets.FindAll( p => p.IsDefeated).Count;}
	public int OpponentDefCount(){ return opponentFightersWidgets.FindAll(p => p.IsDefeated).Count;}
	/// <summary>
	/// The index must be in range for the chosen list. GetWidgets returns the live list, not a
	/// copy.
	/// </summary>
	public GymVSGymFighterWidget GetWidget(int index, bool user){ return user ? playerFightersWidgets[index] : opponentFightersWidgets[index];}
	public List<GymVSGymFighterWidget> GetWidgets(bool user){return user ? playerFightersWidgets : opponentFightersWidgets;}
	public UIGrid GetPlayerGrid() {return PlayerWidgetsGrid;}
	public UIGrid GetOpponentGrid() {return OpponentsWidgetsGrid;}

	public void DefeatedQueue(GymVSGymFighterWidget w){
		// Contains decides the side: true means the defeated widget belongs to the player.
		GetComponent<GymVsGymFight>().DefeatedSignal(playerFightersWidgets.Contains(w));
	}

	#endregion
}
