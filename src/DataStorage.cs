/*
 * Keeps game-wide state in one lazily created shared instance: saved identity, scores, checkpoint,
 * armory and shop, plus the wave count, pause flag, leaderboard lists and shop bundles. LoadScene
 * picks a scene by the name in each EnumScene value's StringValue attribute. Pause and Resume set
 * the pause flag and Unity's time scale together, then can notify listeners through
 * EventDispatcher.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zalmera;
using GetOffMyLawn;
using static GetOffMyLawn.Utils;

public class DataStorage
{
	/// <summary>
	/// Numbering starts at 1, so Intro is 1 and Bonus1 is 7; LoadScene passes the StringValue text
	/// to Unity, not the number.
	/// </summary>
	public enum EnumScene
	{
		[StringValue("0_intro")]
		Intro = 1,
		[StringValue("1_main")]
		Main,
		[StringValue("2_map")]
		Map,
		[StringValue("3_shop")]
		Shop,
		[StringValue("4_ingame")]
		Ingame,
		[StringValue("5_gifts")]
		Gifts,
		[StringValue("6_bonus")]
		Bonus1
	}

	private static DataStorage _instance = null;

	private CheckPoint _selectedCheckPoint = null;

	private int _numOfWavesLevel = 10;

	private bool _isPause = false;

	private bool _dogMayAttack;

	private List<ShopBundle> _bundlesList = null;

	private Identity _identity = new Identity();

	private List<int> _scores;

	private int _scorePosition;

	private CheckPoint _checkPoint = new CheckPoint();

	private Armory _armory = new Armory();

	private Shop _shop = new Shop();

	public Identity SavedIdentity
	{
		get
		{
			return this._identity;
		}
		set
		{
			this._identity = value;
		}
	}

	public List<int> SavedScores
	{
		get
		{
			return this._scores;
		}
		set
		{
			this._scores = value;
		}
	}

	public CheckPoint SavedCheckPoint
	{
		get
		{
			return this._checkPoint;
		}
		set
		{
			this._checkPoint = value;
		}
	}

	public Armory SavedArmory
	{
		get
		{
			return this._armory;
		}
		set
		{
			this._armory = value;
		}
	}

	public Shop SavedShop
	{
		get
		{
			return this._shop;
		}
		set
		{
			this._shop = value;
		}
	}

	/// <summary>
	/// The instance is made on first access and the same object is returned afterwards, so all
	/// callers share one set of data.
	/// </summary>
	public static DataStorage Instance
	{
		get
		{
			if (DataStorage._instance == null)
			{
				DataStorage._instance = new DataStorage();
			}
			return DataStorage._instance;
		}
	}

	public bool IsPause
	{
		get
		{
			return this._isPause;
		}
	}

	public int LevelNumOfWaves
	{
		get
		{
			return this._numOfWavesLevel;
		}
		set
		{
			this._numOfWavesLevel = value;
		}
	}

	public bool DogMayAttack
	{
		get
		{
			return this._dogMayAttack;
		}
		set
		{
			this._dogMayAttack = value;
		}
	}

	/// <summary>
	/// Stays null until InitBundleList has run.
	/// </summary>
	public List<ShopBundle> BundlesList
	{
		get
		{
			return this._bundlesList;
		}
	}

	public List<global::DataStorage.TopPlayer> TopPlayers = new List<global::DataStorage.TopPlayer>();

	public List<global::DataStorage.TopPlayer> TopFriends = new List<global::DataStorage.TopPlayer>();

	public class TopPlayer
	{
		public TopPlayer()
		{
		}

		public TopPlayer(string name, int score, Texture2D picture)
		{
			this.name = name;
			this.score = score;
			this.picture = picture;
		}

		public string name;

		public int score;

		public Texture2D picture;
	}

	public int ScorePosition
	{
		get
		{
			return this._scorePosition;
		}
		set
		{
			this._scorePosition = value;
		}
	}

	/// <summary>
	/// Read-only view of _cLevel, which starts at 9 and has no setter here.
	/// </summary>
	public int CurrentLevel
	{
		get
		{
			return this._cLevel;
		}
	}

	/// <summary>
	/// Builds a new list from three TextManager strings, each split on '|' into two parts given to
	/// ShopBundle with ids 0, 1 and 2 and a fixed price label. Each string must contain a '|': with
	/// none, split has one element and split[1] throws IndexOutOfRangeException.
	/// </summary>
	public void InitBundleList()
	{
		this._bundlesList = new List<ShopBundle>();

		string[] split = TextManager.Instance.bundle_ITEM_1.Split('|');
		this._bundlesList.Add(new ShopBundle(0, 0, split[0], split[1], "$ 1"));

		split = TextManager.Instance.bundle_ITEM_2.Split('|');
		this._bundlesList.Add(new ShopBundle(1, 0, split[0], split[1], "$ 2"));

		split = TextManager.Instance.bundle_ITEM_3.Split('|');
		this._bundlesList.Add(new ShopBundle(2, 0, split[0], split[1], "$ 3"));
	}

	/// <summary>
	/// For example, EnumScene.Map loads the scene named "2_map".
	/// </summary>
	public void LoadScene(global::DataStorage.EnumScene scene)
	{
		Application.LoadLevel(StringEnum.GetStringValue(scene));
	}

	public CheckPoint SelectedCheckPoint
	{
		get
		{
			return this._selectedCheckPoint;
		}
		set
		{
			this._selectedCheckPoint = value;
		}
	}

	private int _cLevel = 9;

	/// <summary>
	/// A timeScale of 0 stops time-scaled updates and physics. Passing withTrigger false pauses
	/// without raising the event.
	/// </summary>
	public void Pause(bool withTrigger = true)
	{
		this._isPause = true;
		Time.timeScale = 0f;
		if (withTrigger)
		{
			EventDispatcher.GetInstance().TriggerPauseMatch(this._isPause);
		}
	}

	/// <summary>
	/// Restores timeScale 1 and, by default, raises the same event with false.
	/// </summary>
	public void Resume(bool withTrigger = true)
	{
		this._isPause = false;
		Time.timeScale = 1f;
		if (withTrigger)
		{
			EventDispatcher.GetInstance().TriggerPauseMatch(this._isPause);
		}
	}
}
