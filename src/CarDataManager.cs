/*
 * Owns the list of all cars, loads each of them at startup and remembers the player's last chosen
 * car. It also cycles through the cars, unlocks them by player level, counts owned and fully
 * upgraded cars for achievements, and builds random opponent params. Random picks are made either
 * from the whole list or by model through the carModelsByLevel table.
 */
using UnityEngine;

public class CarDataManager : MonoBehaviour
{
    private const string prefsKey = "SavedLastCar";
	
    private int chosenCarIndex;
    public CarModel[] carModelsByLevel;
    public CarData[] datas;
	
    public CarData this[int index]
    {
        get
        {
            return datas[index];
        }
        set
        {
            datas[index] = value;
        }
    }
	
    public int Count 
    {
        get { return datas.Length; }
    }
	
    public CarData LastChosen
    {
        get{return datas[chosenCarIndex];}
        // A car not found in datas selects index 0, and every set is saved.
        set{chosenCarIndex = FindCarIndex(value);
            Save();}
    }
	
    /// <summary>
    /// Holds the datas index of the car most recently unlocked by level, flushed on every set.
    /// </summary>
    public static int NewCarUnlocked {
        get {
            return PlayerPrefs.GetInt("NewUnlockedCar", 0);
        }
        set {
            PlayerPrefs.SetInt("NewUnlockedCar", value);
            PlayerPrefs.Save();
        }
    }
	
    public void Init()
    {
        LoadAll();
    }
	
    public int FindCarIndex(CarData car)
    {
        int index = System.Array.IndexOf(datas, car);
        if(index == -1) index = 0;
        return index;
    }
	
    public CarData FindCarByModel(CarModel model)
    {
        // Returns the last car with a matching model, or null when none matches. In that case the
        // GetRandomCarParams overloads that take a model throw NullReferenceException.
        CarData res = null;
        for(int i = 0; i < datas.Length; i++)
        {
            if(datas[i].model == model)
            {
                res = datas[i];
            }
        }
        return res;
    }

    public CarData FindCarDataByIndex (int index)
    {
        return datas[index];
    }
	
    public CarData ChoosePrevious()
    {
        chosenCarIndex--;
        if(chosenCarIndex < 0) chosenCarIndex = Count - 1;
        return LastChosen;
    }
	
    public CarData ChoosePreviousOwned()
    {
        // Stops after Count steps, so with no owned car it ends back on the starting index.
        // Example: with 4 cars at index 1 and only car 3 owned, it moves to 0, then to 3, and
        // stops.
        int tries = Count; //so we don't infinite loop
        do
        {
            ChoosePrevious();
            tries--;
        }
        while(tries > 0 && !LastChosen.IsOwned);
        
        return LastChosen;
    }
	
    public CarData ChooseNext()
    {
        chosenCarIndex++;
        if(chosenCarIndex >= Count) chosenCarIndex = 0;
        return LastChosen;
    }
	
    public CarData ChooseNextOwned()
    {
        int tries = Count; //so we don't infinite loop
        do
        {
            ChooseNext();
            tries--;
        }
        while(tries > 0 && !LastChosen.IsOwned);
        
        return LastChosen;
    }
	
    public void UnlockCarsByLevel(int playerLevel)
    {
        for(int i = 0; i < datas.Length; i++)
        {
            if(!datas[i].isUnlocked && datas[i].CanAutoUnlock(playerLevel))
            {
                datas[i].Unlock();
                // When several cars unlock in one call, the highest index is the one kept.
                NewCarUnlocked = i;
            }
        }
    }
	
    private void Save()
    {
        PlayerPrefs.SetInt(prefsKey, chosenCarIndex);
        PlayerPrefs.Save();
    }
	
    public void SaveAll()
    {
        for(int i = 0; i < datas.Length; i++)
        {
            datas[i].Save(true);
        }
        PlayerPrefs.Save();
    }
	
    public void LoadAll()
    {
        for(int i = 0; i < datas.Length; i++)
        {
            datas[i].Load();
        }
		
        // With an empty datas the clamp gives -1, and the >= 0 check covers that case. A saved car
        // that is not owned falls back to index 0, whether or not car 0 is owned.
        chosenCarIndex = Mathf.Clamp(PlayerPrefs.GetInt(prefsKey, 0), 0, Count - 1);
        if(chosenCarIndex >= 0 && !datas[chosenCarIndex].IsOwned) chosenCarIndex = 0;
    }

    public CarModel GetRandomCarModel(int maxLevel)
    {
        // Caps the level at the table size. Random.Range excludes maxLevel, so maxLevel 3 picks
        // among the first three models.
        if(maxLevel > carModelsByLevel.Length) maxLevel = carModelsByLevel.Length; 
        
        return carModelsByLevel[UnityEngine.Random.Range(0, maxLevel)];
    }

    public int GetLevelByCarModel(CarModel targetModel)
    {
        // Levels start at 1, and a model that is not in the table also reports level 1.
        int level = 1;
        for(int i = 0; i < carModelsByLevel.Length; i++)
        {
            if(carModelsByLevel[i] == targetModel)
            {
                level = i + 1;
                break;
            }
        }

        return level;
    }
	
    public CarParams GetRandomCarParams()
    {
        int randomIndex = UnityEngine.Random.Range(0, datas.Length);
        return datas[randomIndex].GetRandomParams();
    }
	
    public CarParams GetRandomCarParams(int upgradeCount)
    {
        int randomIndex = UnityEngine.Random.Range(0, datas.Length);
        return datas[randomIndex].GetRandomParams(upgradeCount);
    }

    public CarParams GetRandomCarParams(CarModel model)
    {
        return FindCarByModel(model).GetRandomParams();
    }
	
    public CarParams GetRandomCarParams(CarModel model, int upgradeCount)
    {
        return FindCarByModel(model).GetRandomParams(upgradeCount);
    }

    public CarData GetRandomCar(int maxLevel)
    {
        // Returns null if the chosen model has no matching car.
        return FindCarByModel(GetRandomCarModel(maxLevel));
    }
	
    public int GetOwnedCarCount()
    {
        int res = 0;
        for(int i = 0; i < datas.Length; i++)
        {
            if(datas[i].IsOwned) res++;
        }
        return res;
    }
	
    public int GetFullyUpgradedCarCount()
    {
        int res = 0;
        for(int i = 0; i < datas.Length; i++)
        {
            if(datas[i].IsFullyUpgraded()) res++;
        }
        return res;
    }
}
