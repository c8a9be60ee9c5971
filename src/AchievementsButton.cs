/*
 * Sets the "_Speed" value of the button material to 2 while any achievement is unclaimed and to -1
 * otherwise. It checks once on start and again on every completion or claim event.
 */
using UnityEngine;

public class AchievementsButton : MenuButton
{
	public Material mat;
	public Color from;
	public Color to;
	public float speed;
	
	private void Start()
	{
		Refresh();
		AchievementManager.AchievementCompleted += AchievementCompleted;
		AchievementManager.AchievementsClaimed += AchievementClaimed;
	}

	private void AchievementCompleted(AchievementID achiev)
	{
		Refresh();
	}	
	
	private void AchievementClaimed()
	{
		Refresh();
	}

	private void Refresh()
	{
		bool unclaimed = DataManager.Instance.achievementManager.HasAnyUnclaimed();
		if (unclaimed)
		{
			mat.SetFloat("_Speed", 2f);
		}
		else
		{
			mat.SetFloat("_Speed", -1f);
		}
	}

	/// <summary>
	/// Static events keep their handlers, so removing them here stops calls into a destroyed
	/// button.
	/// </summary>
	void OnDestroy()
	{
		AchievementManager.AchievementCompleted -= AchievementCompleted;
		AchievementManager.AchievementsClaimed -= AchievementClaimed;
	}	
}
