/// <summary>
/// Mission and level texts with their cash rewards, read by the main menu's level selection.
/// </summary>
public class GameData
{
	/// <summary>
	/// The one shared instance, read by the main menu and by GameManager when a level is completed.
	/// </summary>
	public static readonly GameData Instance = new GameData();

	/// <summary>
	/// One mission with five levels, whose rewards rise by 250 from 500 to 1500.
	/// </summary>
	private Mission[] missions =
	{
		new Mission("Operation Aztek", "Terrorists hold the old temple city. Clear it street by street.", new Level[]
		{
			new Level("Clear the market square.", 500),
			new Level("Secure the temple gate.", 750),
			new Level("Free the hostages.", 1000),
			new Level("Take back the radio tower.", 1250),
			new Level("Defeat the last cell.", 1500),
		}),
	};

	/// <summary>
	/// The index goes straight into the array, so a value outside 0..0 throws
	/// IndexOutOfRangeException.
	/// </summary>
	public Mission getSelectedMission(int mission)
	{
		return missions[mission];
	}

	/// <summary>
	/// GameManager passes mission 0 and the stored SelectedLevel: level 2 gives "Free the
	/// hostages." and a reward of 1000.
	/// </summary>
	public Level getSelectedLevel(int mission, int level)
	{
		return missions[mission].levels[level];
	}
}

public class Mission
{
	private string name;
	private string description;
	public Level[] levels;

	public Mission(string name, string description, Level[] levels)
	{
		this.name = name;
		this.description = description;
		this.levels = levels;
	}

	public string getName()
	{
		return name;
	}

	public string getDescription()
	{
		return description;
	}
}

public class Level
{
	private string objective;
	private int reward;

	public Level(string objective, int reward)
	{
		this.objective = objective;
		this.reward = reward;
	}

	public string getObjective()
	{
		return objective;
	}

	public int getReward()
	{
		return reward;
	}
}
