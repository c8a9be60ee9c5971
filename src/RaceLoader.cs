using UnityEngine;

/// <summary>
/// Fills RaceData.current with opponents (random cars with as many upgrades as the player's) and
/// loads its map's scene.
/// </summary>
public static class RaceLoader {

    public static void LoadCurrentRace() {
        RaceData race = RaceData.current;
        CarDataManager cars = DataManager.Instance.carDataManager;
        for (int i = 1; i < race.map.racers; i++) {
            race.opponents.Add(new RacePlayerData("AI " + i, cars.GetRandomCarParams(race.player.carParams.upgradeCount)));
        }
        Application.LoadLevelAsync(race.map.scene);
    }
}
