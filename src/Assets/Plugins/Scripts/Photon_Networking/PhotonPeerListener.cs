/*
 * Receives Photon's operation responses and events for the whole client and applies server change
 * sets to local state. The single instance registers itself with the networking peer on first
 * access. Each response then goes to CustomNetwork's dispatcher, then to onResponse subscribers,
 * and authentication responses go last to CredentialsManager. UpdateChangedProperties takes a
 * ChangePropertiesDTO and pushes each non-null part to the user, the gym, and the training,
 * resting, guest coach and quest managers.
 */
using System;
using Assets.Scripts.Helper;
using Common.Operations.DataTransferObjects;
using ExitGames.Client.Photon;
using Obravel.Logger;

public class PhotonPeerListener : IPhotonPeerListener
{
    private static PhotonPeerListener _instance;

    public event Action<OperationResponse> onResponse;

    public static PhotonPeerListener Instance
    {
        get
        {
            // The first read creates the listener and adds it to the peer; later reads reuse it,
            // so it is registered once.
            if (_instance == null)
            {
                _instance = new PhotonPeerListener();
                PhotonNetwork.networkingPeer.AddListener(_instance);
            }
            return _instance;
        }
    }

    public void OnOperationResponse(OperationResponse operationResponse)
    {
        Log.i("[PhotonPeerListener] Response {0} code {1}", operationResponse.OperationCode, operationResponse.ReturnCode);

        CustomNetwork.Operations.OnOperationResponse(operationResponse.OperationCode, operationResponse.ReturnCode, operationResponse.Parameters);

        if (onResponse != null)
            onResponse(operationResponse);

        // Authentication is handled after the generic dispatch and the subscribers have seen the
        // response.
        if (operationResponse.OperationCode == OperationCode.Authenticate)
            CredentialsManager.OnConnectAuthResponse(operationResponse);
    }

    public void OnEvent(EventData eventData)
    {
        // Events go straight to CustomNetwork by code, with no logging.
        CustomNetwork.RaiseEvent(eventData.Code, eventData.Parameters);
    }

    public void UpdateChangedProperties(ChangePropertiesDTO changes)
    {
        // Every part of the change set is optional and is applied only when present.
        if (changes == null)
            return;

        // Currency changes need a logged-in user; without one they are dropped.
        if (changes.ChangedCountableItems != null && AccountState.User != null)
            AccountState.User.UpdateCountableItem(changes.GetChangedCountableItems());

        // Gym changes are skipped while there is no GymManager or gym. The training, resting,
        // guest coach and quest parts after this block are applied regardless.
        Gym gym = Singleton<GymManager>.Instance != null ? Singleton<GymManager>.Instance.Gym : null;
        if (gym != null)
        {
            // Checked first so a gym type is never listed twice; sorting keeps OwnedGyms ordered.
            if (changes.AddedGymType.HasValue && !gym.OwnedGyms.Contains(changes.AddedGymType.Value))
            {
                gym.OwnedGyms.Add(changes.AddedGymType.Value);
                gym.OwnedGyms.Sort();
            }
            if (changes.ChangedGym.HasValue)
                gym.SetChosenGym(changes.ChangedGym.Value);

            if (changes.ChangedFighters != null)
                gym.RefreshFighters(changes.GetChangedFighters());
            // Statistics for fighters missing from AllFighters at this point are dropped. They are
            // applied after RefreshFighters and before deletions.
            if (changes.ChangedFighterStatistics != null)
                foreach (FighterResultStatisticDTO statistic in changes.GetChangedFighterStatistics())
                    if (gym.AllFighters.ContainsKey(statistic.FighterId))
                        gym.AllFighters[statistic.FighterId].fighterSimpleDTO.UpdateResultStatistics(statistic);
            if (changes.DeletedFighterIds != null)
                foreach (long fighterId in changes.DeletedFighterIds)
                    gym.DeleteFighter(fighterId);

            if (changes.ChangedFighterSkills != null)
                foreach (FighterSkillFullDTO skill in changes.GetChangedFighterSkills())
                    gym.UpdateSkill(skill);
            if (changes.ChangedFighterTactics != null)
                foreach (FighterTacticDTO tactic in changes.GetChangedFighterTactics())
                    gym.UpdateTactic(tactic);
            if (changes.ChangedFighterTalents != null)
                foreach (FighterTalentDTO talent in changes.GetChangedFighterTalents())
                    gym.UpdateTalent(talent);

            if (changes.ChangedGymItems != null)
                foreach (GymItemDTO item in changes.GetChangedGymItems())
                    gym.UpdateOrAddItem(item);
            if (changes.DeletedGymItemIds != null)
                foreach (long itemId in changes.DeletedGymItemIds)
                    gym.DeleteItem(itemId);

            if (changes.ChangedGymTrainers != null)
                gym.UpdateTrainers(changes.GetChangedGymTrainers());
        }

        if (changes.ChangedTrainings != null)
            foreach (TrainingDTO training in changes.GetChangedTrainings())
                Singleton<TrainingHelper>.Instance.AddOrUpdateTraining(training);
        if (changes.DeletedTrainingFighterIds != null)
            foreach (long fighterId in changes.DeletedTrainingFighterIds)
                Singleton<TrainingHelper>.Instance.DeleteTraining(fighterId);

        if (changes.AddedRestingFighters != null)
            Singleton<RestingHelper>.Instance.SetNewFighterDTO(changes.GetChangedRestingFighters());

        if (changes.ChangedFighterGuestCoaches != null)
            foreach (FighterGuestCoachDTO guestCoach in changes.GetChangedFighterGuestCoaches())
                Singleton<GuestCoachManager>.Instance.SetGuestCoach(guestCoach);

        if (changes.ChangedUserQuests != null)
            Singleton<AchievementManager>.Instance.UpdateQuests(changes.GetChangedUserQuests());
    }
}
