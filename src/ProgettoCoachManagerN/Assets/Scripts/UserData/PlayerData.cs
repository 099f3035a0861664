using System.Collections.Generic;

public class PlayerData
{
    public PlayerGymData GymData { get; private set; }

    public PlayerData()
    {
        GymData = new PlayerGymData();
    }

    public class PlayerGymData
    {
        public List<int> LastSelectedFighters = new List<int>();

        // The chosen gym's storage key is also its prefab type.
        public GymPrefabType CurrentGymType
        {
            get { return (GymPrefabType)Singleton<GymManager>.Instance.Gym.ChossenGymId; }
        }
    }
}
