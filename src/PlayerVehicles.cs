using UnityEngine;

/// <summary>
/// Stats asset of one vehicle, shown by CharacterSelection: its name and the coins it costs to
/// unlock.
/// </summary>
public class PlayerVehicles : ScriptableObject
{
    [System.Serializable]
    public class PlayerVehicleStats
    {
        public string vehicleName;
        public int unlockCost;
    }

    public PlayerVehicleStats playerVehicleStats;
}
