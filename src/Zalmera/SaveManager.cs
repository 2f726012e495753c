/*
 * Keeps the player's progress in a SaveSlot, a set of string-keyed dictionaries for strings, ints,
 * floats and bools. The slot is stored as one serialized string in PlayerPrefs and also sent to a
 * backend once the player has signed in. On Awake the stored slot, or an empty one, is unpacked
 * into DataStorage's armory, shop, checkpoint, identity and scores, and Save packs those objects
 * back into the slot. Sign-in starts a chain of callbacks: the identity is filled in, the backend
 * is asked whether the social ID exists, and if it does the cloud slot is loaded and reconciled
 * with the local one before saving again. A few PlayerPrefs flags also decide whether to show the
 * announcement, the rating prompt and the tutorial.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GetOffMyLawn;

namespace Zalmera
{
    public class SaveManager : MonoBehaviour
    {
		/// <summary>
		/// Fallback for identity strings missing from a slot. Save also compares the social ID
		/// against it and skips the upload while the ID still holds this value.
		/// </summary>
		const string UNKNOWN = "Unknown";
		/// <summary>
		/// Assigned in Awake with no check for an existing instance, so the most recent Awake wins.
		/// </summary>
		public static SaveManager Instance;

		/// <summary>
		/// Slot read from PlayerPrefs at startup and rewritten by every Save; it is also the slot
		/// unpacked into DataStorage.
		/// </summary>
		private GetOffMyLawn.SaveSlot _localSave;
		/// <summary>
		/// Filled only when the backend load callback delivers a serialized slot; until then the
		/// getter hands out an empty slot.
		/// </summary>
		private GetOffMyLawn.SaveSlot _cloudSave;

		/// <summary>
		/// Lazily creates an empty slot if none exists yet. Save relies on this: its first writes
		/// go through this getter, so _localSave is non-null by the time later lines in Save use
		/// the field directly.
		/// </summary>
		public GetOffMyLawn.SaveSlot LocalSave
		{
			get
			{
				if (_localSave == null)
				{
					_localSave = new SaveSlot();
				}
				return _localSave;
			}
		}

		public GetOffMyLawn.SaveSlot CloudSave
		{
			get
			{
                if (_cloudSave == null)
				{
					_cloudSave = new SaveSlot();
				}
				return _cloudSave;
			}
		}

		/// <summary>
		/// Order matters here: ExistOldSave fills DataStorage before any social or backend callback
		/// is wired up, so the handlers always find an identity and scores to work with. A callback
		/// raised during Init itself would reach no handler here, because the subscriptions come
		/// after it.
		/// </summary>
		void Awake()
		{
			Instance = this;
			
			// Caps rendering at 60 frames per second and keeps the device screen from dimming
			// while the game runs.
			Application.targetFrameRate = 60;
			Screen.sleepTimeout = SleepTimeout.NeverSleep;

			ExistOldSave();

		    // Keeps this object across scene loads, so Instance and the event subscriptions below
		    // stay valid for the whole session.
		    DontDestroyOnLoad(gameObject);

			SocialManager.Instance.Init();
			SocialManager.Instance.OnAuthenticationSucceedCallback += HandleOnAuthenticatedCallback;
			BackendManager.Instance.OnCheckSocialIDCallback += HandleOnCheckSocialIDCallback;
			BackendManager.Instance.OnLoadCallback += HandleOnLoadCallback;
		}

		/// <summary>
		/// Removes the handlers so the social and backend singletons stop calling into a destroyed
		/// component.
		/// </summary>
		void OnDestroy()
		{
			SocialManager.Instance.OnAuthenticationSucceedCallback -= HandleOnAuthenticatedCallback;
			BackendManager.Instance.OnCheckSocialIDCallback -= HandleOnCheckSocialIDCallback;
			BackendManager.Instance.OnLoadCallback -= HandleOnLoadCallback;
		}

		/// <summary>
		/// A failed sign-in is ignored. On success the player's ID, name, email and friend IDs are
		/// copied into the identity that DataStorage currently holds. Enum.Parse throws if
		/// PlatformTypes has no member named exactly like the current Application.platform value.
		/// </summary>
		private void HandleOnAuthenticatedCallback(bool isAuthenticated)
		{
			if (!isAuthenticated)
				return;

			DataStorage.Instance.SavedIdentity.SocialID = SocialManager.Instance.PlayerID;
			DataStorage.Instance.SavedIdentity.Name = SocialManager.Instance.PlayerName;
			DataStorage.Instance.SavedIdentity.Email = SocialManager.Instance.PlayerEmail;
			DataStorage.Instance.SavedIdentity.FriendsIDs = SocialManager.Instance.PlayerFriendsIDS;
            DataStorage.Instance.SavedIdentity.SocialType = Identity.SocialTypes.Facebook;
            DataStorage.Instance.SavedIdentity.PlatformType = (Identity.PlatformTypes)System.Enum.Parse(typeof(Identity.PlatformTypes), Application.platform.ToString());

			// The backend's answer comes back through HandleOnCheckSocialIDCallback, which decides
			// between loading and saving.
			BackendManager.Instance.CheckSocialID(SocialManager.Instance.PlayerID);
		}

		/// <summary>
		/// True means the backend already knows this social ID, so its slot is fetched and
		/// reconciled. False means there is nothing to merge, so Save writes the local slot with
		/// the new identity and uploads it, provided the player is authenticated and the ID is not
		/// UNKNOWN.
		/// </summary>
		private void HandleOnCheckSocialIDCallback(bool state)
		{
			if (state)
			{
				BackendManager.Instance.Load(DataStorage.Instance.SavedIdentity.SocialID);
			}
			else
			{
				Save();
			}
		}

		/// <summary>
		/// Replaces any earlier cloud slot with the freshly deserialized one, then lets
		/// CloudPerformedBetterThanLocal decide which slot survives.
		/// </summary>
		private void HandleOnLoadCallback(string serializedObj)
		{
            _cloudSave = Utils.Deserialize<SaveSlot>(serializedObj);
            CloudPerformedBetterThanLocal();
		}

		/// <summary>
		/// Uses the name of EnumKeys.Saves as the PlayerPrefs key. On a first run the key is
		/// absent, so an empty slot is used and every getter in SetDataStorageSave falls back to
		/// its default.
		/// </summary>
		void ExistOldSave()
		{
			if (PlayerPrefs.HasKey(EnumKeys.Saves.ToString()) == true)
			{
				_localSave = Utils.Deserialize<SaveSlot>(PlayerPrefs.GetString(EnumKeys.Saves.ToString()));
			}
			else
			{
				_localSave = new SaveSlot();
            }
			// Unpacks the chosen slot into DataStorage so the rest of the game reads from those
			// objects rather than from the slot.
			SetDataStorageSave(_localSave);
		}

		/// <summary>
		/// Picks which slot becomes the local one. The score compared is the one stored for
		/// DataStorage.CurrentLevel, and Enum.Parse throws if EnumKeys has no Score_level_N member
		/// for that level. Both identities come from the slots, not from the just-authenticated
		/// identity in DataStorage.
		/// </summary>
		void CloudPerformedBetterThanLocal()
		{
			EnumKeys scoreKey = (EnumKeys)System.Enum.Parse(typeof(EnumKeys), "Score_level_" + DataStorage.Instance.CurrentLevel);

			int localCheckpointWeek = GetInt(_localSave, EnumKeys.Checkpoint_week, 0);
			int localCheckpointDay = GetInt(_localSave, EnumKeys.Checkpoint_day, 0);
			int localCheckpointTimeOfDay = GetInt(_localSave, EnumKeys.Checkpoint_time_of_day, 0);
			int localScore = GetInt(_localSave, scoreKey, 0);

			int cloudCheckpointWeek = GetInt(_cloudSave, EnumKeys.Checkpoint_week, 0);
            int cloudCheckpointDay = GetInt(_cloudSave, EnumKeys.Checkpoint_day, 0);
            int cloudCheckpointTimeOfDay = GetInt(_cloudSave, EnumKeys.Checkpoint_time_of_day, 0);
            int cloudScore = GetInt(_cloudSave, scoreKey, 0);

			string localIdentity = GetString(_localSave, EnumKeys.Identity_social_id, UNKNOWN);
			string cloudIdentity = GetString(_cloudSave, EnumKeys.Identity_social_id, UNKNOWN);

			// A local slot that never stored an identity reads as UNKNOWN, so any cloud slot with
			// a real ID wins here no matter what the scores are.
			if (localIdentity != cloudIdentity) // case when user exists in another social account play data
			{
				_localSave = _cloudSave;
			}
			else if (localScore < cloudScore) // same identity, different scores
			{
				_localSave = _cloudSave;
            }
			// Unpacks the winning slot into DataStorage, then saves it so PlayerPrefs and the
			// backend both end up holding the chosen data.
			SetDataStorageSave(_localSave);
            Save();
		}

        /// <summary>
        /// Copies the current state of DataStorage into the local slot. Set adds keys that are
        /// missing and overwrites those already present, so the slot always reflects the latest
        /// in-memory values. After that the slot is serialized to PlayerPrefs and, when possible,
        /// uploaded.
        /// </summary>
        public void Save()
		{
			Armory armory = DataStorage.Instance.SavedArmory;
			Set(LocalSave, EnumKeys.Shotgun_damage_upgrade_level, armory.Shotgun.UpgradeLevel);
			Set(LocalSave, EnumKeys.Shotgun_clip_capacity_upgrade_level, armory.Shotgun.UpgradeClip);

			Set(LocalSave, EnumKeys.Uzzi_bullets, armory.Uzzi.NumOfItems);
			Set(LocalSave, EnumKeys.Uzzi_was_showed, armory.Uzzi.WasShowed);
			Set(LocalSave, EnumKeys.Uzzi_is_unlocked, armory.Uzzi.IsUnlocked);
			Set(LocalSave, EnumKeys.Uzzi_upgrade_level, armory.Uzzi.UpgradeLevel);
			Set(LocalSave, EnumKeys.Uzzi_clip_capacity, armory.Uzzi.MaxClip);

			Set(LocalSave, EnumKeys.M4A1_bullets, armory.M4A1.NumOfItems);
			Set(LocalSave, EnumKeys.M4A1_was_showed, armory.M4A1.WasShowed);
			Set(LocalSave, EnumKeys.M4A1_is_unlocked, armory.M4A1.IsUnlocked);
			Set(LocalSave, EnumKeys.M4A1_upgrade_level, armory.M4A1.UpgradeLevel);
			Set(LocalSave, EnumKeys.M4A1_clip_capacity, armory.M4A1.MaxClip);

			Set(LocalSave, EnumKeys.Crossbow_bullets, armory.Crossbow.NumOfItems);
			Set(LocalSave, EnumKeys.Crossbow_was_showed, armory.Crossbow.WasShowed);
			Set(LocalSave, EnumKeys.Crossbow_is_unlocked, armory.Crossbow.IsUnlocked);
			Set(LocalSave, EnumKeys.Crossbow_upgrade_level, armory.Crossbow.UpgradeLevel);

			Set(LocalSave, EnumKeys.Flamethrower_bullets, armory.FlameThrower.NumOfItems);
			Set(LocalSave, EnumKeys.Flamethrower_was_showed, armory.FlameThrower.WasShowed);
			Set(LocalSave, EnumKeys.Flamethrower_is_unlocked, armory.FlameThrower.IsUnlocked);
			Set(LocalSave, EnumKeys.Flamethrower_upgrade_level, armory.FlameThrower.UpgradeLevel);

			Set(LocalSave, EnumKeys.Grenade_was_showed, armory.Grenade.WasShowed);
			Set(LocalSave, EnumKeys.Grenade_is_unlocked, armory.Grenade.IsUnlocked);
			Set(LocalSave, EnumKeys.Grenade_num_of_items, armory.Grenade.NumOfItems);
			Set(LocalSave, EnumKeys.Grenade_upgrade_level, armory.Grenade.UpgradeLevel);

			Set(LocalSave, EnumKeys.TimedBomb_was_showed, armory.TimedBomb.WasShowed);
			Set(LocalSave, EnumKeys.TimedBomb_is_unlocked, armory.TimedBomb.IsUnlocked);
			Set(LocalSave, EnumKeys.TimedBomb_num_of_items, armory.TimedBomb.NumOfItems);
			Set(LocalSave, EnumKeys.TimedBomb_upgrade_level, armory.TimedBomb.UpgradeLevel);

			Set(LocalSave, EnumKeys.Molotov_was_showed, armory.Molotov.WasShowed);
			Set(LocalSave, EnumKeys.Molotov_is_unlocked, armory.Molotov.IsUnlocked);
			Set(LocalSave, EnumKeys.Molotov_num_of_items, armory.Molotov.NumOfItems);
			Set(LocalSave, EnumKeys.Molotov_upgrade_level, armory.Molotov.UpgradeLevel);

			Set(LocalSave, EnumKeys.PoisonBarrel_was_showed, armory.PoisonBarrel.WasShowed);
			Set(LocalSave, EnumKeys.PoisonBarrel_is_unlocked, armory.PoisonBarrel.IsUnlocked);
			Set(LocalSave, EnumKeys.PoisonBarrel_num_of_items, armory.PoisonBarrel.NumOfItems);
			Set(LocalSave, EnumKeys.PoisonBarrel_upgrade_level, armory.PoisonBarrel.UpgradeLevel);

			Set(LocalSave, EnumKeys.Tar_was_showed, armory.Tar.WasShowed);
			Set(LocalSave, EnumKeys.Tar_is_unlocked, armory.Tar.IsUnlocked);
			Set(LocalSave, EnumKeys.Tar_num_of_items, armory.Tar.NumOfItems);
			Set(LocalSave, EnumKeys.Tar_upgrade_level, armory.Tar.UpgradeLevel);

			Set(LocalSave, EnumKeys.Dog_was_showed, armory.Dog.WasShowed);
			Set(LocalSave, EnumKeys.Dog_is_unlocked, armory.Dog.IsUnlocked);
			Set(LocalSave, EnumKeys.Dog_upgrade_level, armory.Dog.UpgradeLevel);

			Set(LocalSave, EnumKeys.Mine_was_showed, armory.Mine.WasShowed);
			Set(LocalSave, EnumKeys.Mine_is_unlocked, armory.Mine.IsUnlocked);
			Set(LocalSave, EnumKeys.Mine_num_of_items, armory.Mine.NumOfItems);
			Set(LocalSave, EnumKeys.Mine_upgrade_level, armory.Mine.UpgradeLevel);

			// The Stunner entry is stored under the Spikes keys. SetDataStorageSave reads it back
			// from the same keys, so both places must change together.
			Set(LocalSave, EnumKeys.Spikes_was_showed, armory.Stunner.WasShowed);
			Set(LocalSave, EnumKeys.Spikes_is_unlocked, armory.Stunner.IsUnlocked);
			Set(LocalSave, EnumKeys.Spikes_num_of_items, armory.Stunner.NumOfItems);
			Set(LocalSave, EnumKeys.Spikes_upgrade_level, armory.Stunner.UpgradeLevel);

			Shop shop = DataStorage.Instance.SavedShop;
			Set(LocalSave, EnumKeys.Coins_was_showed, shop.Coins.WasShowed);
			Set(LocalSave, EnumKeys.Coins_num_of_items, shop.Coins.NumOfItems);
			Set(LocalSave, EnumKeys.Pills_was_showed, shop.Pills.WasShowed);
			Set(LocalSave, EnumKeys.Pills_num_of_items, shop.Pills.NumOfItems);
			Set(LocalSave, EnumKeys.Bobba_sanity_was_showed, shop.BobbaSanity.WasShowed);
			Set(LocalSave, EnumKeys.Bobba_sanity_num_of_items, shop.BobbaSanity.NumOfItems);
			Set(LocalSave, EnumKeys.Dog_attack_time_was_showed, shop.DogAttackTime.WasShowed);
			Set(LocalSave, EnumKeys.Dog_attack_time_num_of_items, shop.DogAttackTime.NumOfItems);
			Set(LocalSave, EnumKeys.Dog_timer_was_showed, shop.DogTimer.WasShowed);
			Set(LocalSave, EnumKeys.Dog_timer_num_of_items, shop.DogTimer.NumOfItems);

			// Checkpoint week, day and time of day are plain ints. They are stored without any
			// range check.
			CheckPoint checkpoint = DataStorage.Instance.SavedCheckPoint;
			Set(_localSave, EnumKeys.Checkpoint_time_of_day, checkpoint.TimeOfDay);
			Set(_localSave, EnumKeys.Checkpoint_day, checkpoint.Day);
			Set(_localSave, EnumKeys.Checkpoint_week, checkpoint.Week);

			Identity identity = DataStorage.Instance.SavedIdentity;
			// Enums are stored by their member names and parsed back with Enum.Parse on load.
			// Renaming a member makes existing saves that use the old name throw when they are
			// loaded.
			Set(_localSave, EnumKeys.Identity_platform_type, identity.PlatformType.ToString());
			Set(_localSave, EnumKeys.Identity_social_type, identity.SocialType.ToString());
			Set(_localSave, EnumKeys.Identity_social_id, identity.SocialID);
			Set(_localSave, EnumKeys.Identity_name, identity.Name);
			Set(_localSave, EnumKeys.Identity_email, identity.Email);

            // Scores
            List<int> scores = DataStorage.Instance.SavedScores;
			// Exactly 25 levels are stored, so SavedScores needs at least 25 entries or indexing
			// throws. A list built by SetDataStorageSave always has exactly 25.
			for (int i = 0; i < 25; i++)
			{
				EnumKeys key = (EnumKeys)System.Enum.Parse(typeof(EnumKeys), "Score_level_" + i);
				Set(_localSave, key, scores[i]);
			}

			// The serialization happens only after every Set above, so the string written and
			// uploaded contains all of them.
			string serializedSave = Utils.Serialize(_localSave);
			PlayerPrefs.SetString(EnumKeys.Saves.ToString(), serializedSave);

			// Uploads only for a signed-in player whose ID has been filled in. The current level,
			// together with its score taken from SavedScores, is sent alongside the serialized
			// slot, so CurrentLevel must be a valid index into that list.
			if (SocialManager.Instance.IsAuthenticated && DataStorage.Instance.SavedIdentity.SocialID != UNKNOWN)
			{
				BackendManager.Instance.Save(DataStorage.Instance.SavedIdentity.SocialID, DataStorage.Instance.SavedIdentity.Name,
											DataStorage.Instance.SavedIdentity.Email, serializedSave, DataStorage.Instance.CurrentLevel, DataStorage.Instance.SavedScores[DataStorage.Instance.CurrentLevel]);
			}
		}

		/// <summary>
		/// Builds new Armory, Shop, CheckPoint, Identity and score objects from the slot, using a
		/// default for any key the slot lacks. They are handed to DataStorage only at the end, so
		/// DataStorage never holds a partly filled set.
		/// </summary>
		void SetDataStorageSave(SaveSlot slot)
		{
			// Left false, so missing ammo and item counts default to 0 and the dog defaults to
			// locked. Set to true, every one of those counts defaults to 999 and the dog to
			// unlocked.
			bool isDebug = false;

			Armory armory = new Armory();

			string[] names = new string[2];
			// Each description text is expected in the form "name|description". Text with no '|'
			// leaves names with a single element, and reading names[1] throws.
			names = TextManager.Instance.description_SHOTGUN.Split('|');
			armory.Shotgun.Name = names[0];
			armory.Shotgun.Description = names[1];
			// The shotgun stores only its clip and damage upgrade levels; it has no ammo count,
			// unlock flag or shown flag in the slot.
			armory.Shotgun.UpgradeClip = GetInt(slot, EnumKeys.Shotgun_clip_capacity_upgrade_level, 0);
			armory.Shotgun.UpgradeLevel = GetInt(slot, EnumKeys.Shotgun_damage_upgrade_level, 0);
			armory.Shotgun.UnlockPrice = 1000;
			armory.Shotgun.ClipPrices = Constants.SHOTGUN_CLIP_UPGRADES;
			armory.Shotgun.UpgradePrices = Constants.SHOTGUN_DAMAGE_UPGRADES;
			armory.Shotgun.UpgradePrices = Constants.SHOTGUN_DAMAGE_UPGRADES;
			armory.Shotgun.InAppID = "PLACE HERE IN APP ID";
			// Save writes no InApp_price_* key, so these default price strings apply unless some
			// other caller stores one through Set.
			armory.Shotgun.InAppUnlockPrice = GetString(slot, EnumKeys.InApp_price_shotgun, "$ 1");

			names = TextManager.Instance.description_UZZI.Split('|');
			armory.Uzzi.Name = names[0];
			armory.Uzzi.Description = names[1];
			armory.Uzzi.WasShowed = GetBool(slot, EnumKeys.Uzzi_was_showed, false);
			armory.Uzzi.NumOfItems = GetInt(slot, EnumKeys.Uzzi_bullets, isDebug ? 999 : 0);
			// Clip sizes have their own defaults: Uzzi 50 and M4A1 35. Both can be overridden by a
			// stored value.
			armory.Uzzi.MaxClip = GetInt(slot, EnumKeys.Uzzi_clip_capacity, 50);
			armory.Uzzi.IsUnlocked = GetBool(slot, EnumKeys.Uzzi_is_unlocked, true);
			armory.Uzzi.UpgradeLevel = GetInt(slot, EnumKeys.Uzzi_upgrade_level, 0);
			armory.Uzzi.UnlockPrice = 1000;
			armory.Uzzi.AmmoPrice = Constants.UZZI_AMMO_PRICE;
			armory.Uzzi.UpgradePrices = Constants.UZZI_DAMAGE_UPGRADES;
			armory.Uzzi.InAppID = "PLACE HERE IN APP ID";
			armory.Uzzi.InAppUnlockPrice = GetString(slot, EnumKeys.InApp_price_uzzi, "$ 2");

			names = TextManager.Instance.description_M4A1.Split('|');
			armory.M4A1.Name = names[0];
			armory.M4A1.Description = names[1];
			armory.M4A1.WasShowed = GetBool(slot, EnumKeys.M4A1_was_showed, false);
			armory.M4A1.NumOfItems = GetInt(slot, EnumKeys.M4A1_bullets, isDebug ? 999 : 0);
			armory.M4A1.MaxClip = GetInt(slot, EnumKeys.M4A1_clip_capacity, 35);
			armory.M4A1.IsUnlocked = GetBool(slot, EnumKeys.M4A1_is_unlocked, true);
			armory.M4A1.UpgradeLevel = GetInt(slot, EnumKeys.M4A1_upgrade_level, 0);
			armory.M4A1.UnlockPrice = 1000;
			armory.M4A1.AmmoPrice = Constants.M4A1_AMMO_PRICE;
			armory.M4A1.UpgradePrices = Constants.M4A1_DAMAGE_UPGRADES;
			armory.M4A1.InAppID = "PLACE HERE IN APP ID";
			armory.M4A1.InAppUnlockPrice = GetString(slot, EnumKeys.InApp_price_M4A1, "$ 3");

			names = TextManager.Instance.description_CROSSBOW.Split('|');
			armory.Crossbow.Name = names[0];
			armory.Crossbow.Description = names[1];
			armory.Crossbow.WasShowed = GetBool(slot, EnumKeys.Crossbow_was_showed, false);
			armory.Crossbow.NumOfItems = GetInt(slot, EnumKeys.Crossbow_bullets, isDebug ? 999 : 0);
			armory.Crossbow.IsUnlocked = GetBool(slot, EnumKeys.Crossbow_is_unlocked, true);
			armory.Crossbow.UpgradeLevel = GetInt(slot, EnumKeys.Crossbow_upgrade_level, 0);
			armory.Crossbow.UnlockPrice = 1000;
			armory.Crossbow.AmmoPrice = Constants.CROSSBOW_AMMO_PRICE;
			armory.Crossbow.UpgradePrices = Constants.CROSSBOW_DAMAGE_UPGRADES;
			armory.Crossbow.InAppID = "PLACE HERE IN APP ID";
			armory.Crossbow.InAppUnlockPrice = GetString(slot, EnumKeys.InApp_price_crossbow, "$ 4");

			names = TextManager.Instance.description_FLAMETHROWER.Split('|');
			armory.FlameThrower.Name = names[0];
			armory.FlameThrower.Description = names[1];
			armory.FlameThrower.WasShowed = GetBool(slot, EnumKeys.Flamethrower_was_showed, false);
			armory.FlameThrower.NumOfItems = GetInt(slot, EnumKeys.Flamethrower_bullets, isDebug ? 999 : 0);
			armory.FlameThrower.IsUnlocked = GetBool(slot, EnumKeys.Flamethrower_is_unlocked, true);
			armory.FlameThrower.UpgradeLevel = GetInt(slot, EnumKeys.Flamethrower_upgrade_level, 0);
			armory.FlameThrower.UnlockPrice = 1000;
			// The flamethrower clip size is fixed at 20 and is neither read from nor written to
			// the slot.
			armory.FlameThrower.MaxClip = 20;
			armory.FlameThrower.AmmoPrice = Constants.FLAMETHROWER_AMMO_PRICE;
			armory.FlameThrower.UpgradePrices = Constants.FLAMETHROWER_DAMAGE_UPGRADES;
			armory.FlameThrower.InAppID = "PLACE HERE IN APP ID";
			armory.FlameThrower.InAppUnlockPrice = GetString(slot, EnumKeys.InApp_price_flame_thrower, "$ 5");

			names = TextManager.Instance.description_GRENADE.Split('|');
			armory.Grenade.Name = names[0];
			armory.Grenade.Description = names[1];
			armory.Grenade.WasShowed = GetBool(slot, EnumKeys.Grenade_was_showed, false);
			armory.Grenade.IsUnlocked = GetBool(slot, EnumKeys.Grenade_is_unlocked, true);
			armory.Grenade.NumOfItems = GetInt(slot, EnumKeys.Grenade_num_of_items, isDebug ? 999 : 0);
			armory.Grenade.UpgradeLevel = GetInt(slot, EnumKeys.Grenade_upgrade_level, 0);
			armory.Grenade.UnlockPrice = 1000;
			armory.Grenade.AmmoPrice = Constants.GRENADE_AMMO_PRICE;
			armory.Grenade.UpgradePrices = Constants.GRENADE_DAMAGE_UPGRADES;
			armory.Grenade.InAppID = "PLACE HERE IN APP ID";
			armory.Grenade.InAppUnlockPrice = GetString(slot, EnumKeys.InApp_price_grenade, "$ 2");


			names = TextManager.Instance.description_MOLOTOV.Split('|');
			armory.Molotov.Name = names[0];
			armory.Molotov.Description = names[1];
			armory.Molotov.WasShowed = GetBool(slot, EnumKeys.Molotov_was_showed, false);
			armory.Molotov.IsUnlocked = GetBool(slot, EnumKeys.Molotov_is_unlocked, true);
			armory.Molotov.NumOfItems = GetInt(slot, EnumKeys.Molotov_num_of_items, isDebug ? 999 : 0);
			armory.Molotov.UpgradeLevel = GetInt(slot, EnumKeys.Molotov_upgrade_level, 0);
			armory.Molotov.UnlockPrice = 1000;
			armory.Molotov.AmmoPrice = Constants.MOLOTOV_AMMO_PRICE;
			armory.Molotov.UpgradePrices = Constants.MOLOTOV_DAMAGE_UPGRADES;
			armory.Molotov.InAppID = "PLACE HERE IN APP ID";
			armory.Molotov.InAppUnlockPrice = GetString(slot, EnumKeys.InApp_price_molotov, "$ 2");


			names = TextManager.Instance.description_POISON_BARREL.Split('|');
			armory.PoisonBarrel.Name = names[0];
			armory.PoisonBarrel.Description = names[1];
			armory.PoisonBarrel.WasShowed = GetBool(slot, EnumKeys.PoisonBarrel_was_showed, false);
			armory.PoisonBarrel.IsUnlocked = GetBool(slot, EnumKeys.PoisonBarrel_is_unlocked, true);
			armory.PoisonBarrel.NumOfItems = GetInt(slot, EnumKeys.PoisonBarrel_num_of_items, isDebug ? 999 : 0);
			armory.PoisonBarrel.UpgradeLevel = GetInt(slot, EnumKeys.PoisonBarrel_upgrade_level, 0);
			armory.PoisonBarrel.UnlockPrice = 1000;
			armory.PoisonBarrel.AmmoPrice = Constants.POISON_BARREL_AMMO_PRICE;
			armory.PoisonBarrel.UpgradePrices = Constants.POISON_BARREL_DAMAGE_UPGRADES;
			armory.PoisonBarrel.InAppID = "PLACE HERE IN APP ID";
			armory.PoisonBarrel.InAppUnlockPrice = GetString(slot, EnumKeys.InApp_price_poison_barrel, "$ 2");


			names = TextManager.Instance.description_MINE.Split('|');
			armory.Mine.Name = names[0];
			armory.Mine.Description = names[1];
			armory.Mine.WasShowed = GetBool(slot, EnumKeys.Mine_was_showed, false);
			armory.Mine.IsUnlocked = GetBool(slot, EnumKeys.Mine_is_unlocked, true);
			armory.Mine.NumOfItems = GetInt(slot, EnumKeys.Mine_num_of_items, isDebug ? 999 : 0);
			armory.Mine.UpgradeLevel = GetInt(slot, EnumKeys.Mine_upgrade_level, 0);
			armory.Mine.UnlockPrice = 1000;
			armory.Mine.AmmoPrice = Constants.MINE_AMMO_PRICE;
			armory.Mine.UpgradePrices = Constants.MINE_DAMAGE_UPGRADES;
			armory.Mine.InAppID = "PLACE HERE IN APP ID";
			armory.Mine.InAppUnlockPrice = GetString(slot, EnumKeys.InApp_price_mine, "$ 2");


			names = TextManager.Instance.description_TIMED_BOMB.Split('|');
			armory.TimedBomb.Name = names[0];
			armory.TimedBomb.Description = names[1];
			armory.TimedBomb.WasShowed = GetBool(slot, EnumKeys.TimedBomb_was_showed, false);
			armory.TimedBomb.IsUnlocked = GetBool(slot, EnumKeys.TimedBomb_is_unlocked, true);
			armory.TimedBomb.NumOfItems = GetInt(slot, EnumKeys.TimedBomb_num_of_items, isDebug ? 999 : 0);
			armory.TimedBomb.UpgradeLevel = GetInt(slot, EnumKeys.TimedBomb_upgrade_level, 0);
			armory.TimedBomb.UnlockPrice = 1000;
			armory.TimedBomb.AmmoPrice = Constants.TIMED_BOMB_AMMO_PRICE;
			armory.TimedBomb.UpgradePrices = Constants.TIMED_BOMB_DAMAGE_UPGRADES;
			armory.TimedBomb.InAppID = "PLACE HERE IN APP ID";
			armory.TimedBomb.InAppUnlockPrice = GetString(slot, EnumKeys.InApp_price_timed_bomb, "$ 2");


			names = TextManager.Instance.description_DOG.Split('|');
			armory.Dog.Name = names[0];
			armory.Dog.Description = names[1];
			armory.Dog.WasShowed = GetBool(slot, EnumKeys.Dog_was_showed, false);
			// The dog is the only armory entry here whose unlock flag defaults to false.
			armory.Dog.IsUnlocked = GetBool(slot, EnumKeys.Dog_is_unlocked, isDebug ? true : false);
			armory.Dog.UpgradeLevel = GetInt(slot, EnumKeys.Dog_upgrade_level, 0);
			armory.Dog.UnlockPrice = 1000;
			armory.Dog.UpgradePrices = Constants.DOG_DAMAGE_UPGRADES;
			armory.Dog.InAppID = "PLACE HERE IN APP ID";
			armory.Dog.InAppUnlockPrice = GetString(slot, EnumKeys.InApp_price_dog, "$ 2");


			names = TextManager.Instance.description_TAR.Split('|');
			armory.Tar.Name = names[0];
			armory.Tar.Description = names[1];
			armory.Tar.WasShowed = GetBool(slot, EnumKeys.Tar_was_showed, false);
			armory.Tar.IsUnlocked = GetBool(slot, EnumKeys.Tar_is_unlocked, true);
			armory.Tar.NumOfItems = GetInt(slot, EnumKeys.Tar_num_of_items, isDebug ? 999 : 0);
			armory.Tar.UpgradeLevel = GetInt(slot, EnumKeys.Tar_upgrade_level, 0);
			armory.Tar.UnlockPrice = 1000;
			armory.Tar.AmmoPrice = Constants.TAR_AMMO_PRICE;
			armory.Tar.UpgradePrices = Constants.TAR_DAMAGE_UPGRADES;
			armory.Tar.InAppID = "PLACE HERE IN APP ID";
			armory.Tar.InAppUnlockPrice = GetString(slot, EnumKeys.InApp_price_tar, "$ 2");


			names = TextManager.Instance.description_STUNNER.Split('|');
			armory.Stunner.Name = names[0];
			armory.Stunner.Description = names[1];
			armory.Stunner.WasShowed = GetBool(slot, EnumKeys.Spikes_was_showed, false);
			armory.Stunner.IsUnlocked = GetBool(slot, EnumKeys.Spikes_is_unlocked, true);
			armory.Stunner.NumOfItems = GetInt(slot, EnumKeys.Spikes_num_of_items, isDebug ? 999 : 0);
			armory.Stunner.UpgradeLevel = GetInt(slot, EnumKeys.Spikes_upgrade_level, 0);
			armory.Stunner.UnlockPrice = 1000;
			armory.Stunner.AmmoPrice = Constants.STUNNER_AMMO_PRICE;
			armory.Stunner.UpgradePrices = Constants.STUNNER_DAMAGE_UPGRADES;
			armory.Stunner.InAppID = "PLACE HERE IN APP ID";
			armory.Stunner.InAppUnlockPrice = GetString(slot, EnumKeys.InApp_price_stunner, "$ 2");

			// Shop counts default to 0, except BobbaSanity, which starts at 3 when the slot has no
			// value for it.
			Shop shop = new Shop();
			shop.Coins.WasShowed = GetBool(slot, EnumKeys.Coins_was_showed, false);
			shop.Coins.NumOfItems = GetInt(slot, EnumKeys.Coins_num_of_items, 0);
			shop.Pills.WasShowed = GetBool(slot, EnumKeys.Pills_was_showed, false);
			shop.Pills.NumOfItems = GetInt(slot, EnumKeys.Pills_num_of_items, 0);
            shop.BobbaSanity.WasShowed = GetBool(slot, EnumKeys.Bobba_sanity_was_showed, false);
			shop.BobbaSanity.NumOfItems = GetInt(slot, EnumKeys.Bobba_sanity_num_of_items, 3);
			shop.DogAttackTime.WasShowed = GetBool(slot, EnumKeys.Dog_attack_time_was_showed, false);
			shop.DogAttackTime.NumOfItems = GetInt(slot, EnumKeys.Dog_attack_time_num_of_items, 0);
			shop.DogTimer.WasShowed = GetBool(slot, EnumKeys.Dog_timer_was_showed, false);
			shop.DogTimer.NumOfItems = GetInt(slot, EnumKeys.Dog_timer_num_of_items, 0);

			CheckPoint checkpoint = new CheckPoint();
			checkpoint.TimeOfDay = (GetInt(slot, EnumKeys.Checkpoint_time_of_day, 0));
			checkpoint.Day = (GetInt(slot, EnumKeys.Checkpoint_day, 0));
			checkpoint.Week = (GetInt(slot, EnumKeys.Checkpoint_week, 0));

			Identity identity = new Identity();
            // Missing type names fall back to the names of None and Unknown. A stored name that
            // matches no member makes Enum.Parse throw.
            identity.SocialType = (Identity.SocialTypes)System.Enum.Parse(typeof(Identity.SocialTypes), GetString(slot, EnumKeys.Identity_social_type, Identity.SocialTypes.None.ToString()));
            identity.PlatformType = (Identity.PlatformTypes) System.Enum.Parse(typeof(Identity.PlatformTypes), GetString(slot, EnumKeys.Identity_platform_type, Identity.PlatformTypes.Unknown.ToString()));
			identity.SocialID = GetString(slot, EnumKeys.Identity_social_id, UNKNOWN);
			identity.Name = GetString(slot, EnumKeys.Identity_name, UNKNOWN);
			identity.Email = GetString(slot, EnumKeys.Identity_email, UNKNOWN);

            // Index i in the list holds the score for Score_level_i, the same ordering that Save
            // uses when writing scores back.
            var scores = new List<int>();
			for (int i = 0; i < 25; i++)
			{
				EnumKeys key = (EnumKeys)System.Enum.Parse(typeof(EnumKeys), "Score_level_" + i);
				scores.Add(GetInt(slot, key, 0));
			}

			DataStorage.Instance.SavedArmory = armory;
			DataStorage.Instance.SavedShop = shop;
			DataStorage.Instance.SavedCheckPoint = checkpoint;
			DataStorage.Instance.SavedIdentity = identity;
            DataStorage.Instance.SavedScores = scores;
		}

		#region Slot api
		/// <summary>
		/// Routes the value to one dictionary based on its runtime type, using the enum member's
		/// name as the key. A value of any other type, and a null (which matches none of the type
		/// checks), stores nothing and leaves any earlier value in place.
		/// </summary>
		public  void Set(SaveSlot slot, EnumKeys key, object val)
		{
			if (val is string)
			{
				if (slot.stringDictionary.ContainsKey(key.ToString()) == false)
				{
					slot.stringDictionary.Add(key.ToString(), (string)val);
				}
				else
				{
					slot.stringDictionary[key.ToString()] = (string)val;
				}
			}
			else if (val is int)
			{
				if (slot.intDictionary.ContainsKey(key.ToString()) == false)
				{
					slot.intDictionary.Add(key.ToString(), (int)val);
				}
				else
				{
					slot.intDictionary[key.ToString()] = (int)val;
				}
			}
			else if (val is float)
			{
				if (slot.floatDictionary.ContainsKey(key.ToString()) == false)
				{
					slot.floatDictionary.Add(key.ToString(), (float)val);
				}
				else
				{
					slot.floatDictionary[key.ToString()] = (float)val;
				}
			}
			else if (val is bool)
			{
				if (slot.boolDictionary.ContainsKey(key.ToString()) == false)
				{
					slot.boolDictionary.Add(key.ToString(), (bool)val);
				}
				else
				{
					slot.boolDictionary[key.ToString()] = (bool)val;
				}
			}
		}

		/// <summary>
		/// Looks only in the bool dictionary, so a key stored under another type is not found. For
		/// example, Set(slot, key, 1) followed by GetBool(slot, key, false) returns false.
		/// </summary>
		public  bool GetBool(SaveSlot slot, EnumKeys key, bool defaultVal)
		{
			if (slot.boolDictionary.ContainsKey(key.ToString()) == true)
			{
				return slot.boolDictionary[key.ToString()];
			}
			return defaultVal;
		}
		/// <summary>
		/// Same lookup as GetBool, but in the int dictionary; it returns the default when the key
		/// is absent.
		/// </summary>
		public  int GetInt(SaveSlot slot, EnumKeys key, int defaultVal)
		{
			if (slot.intDictionary.ContainsKey(key.ToString()) == true)
			{
				return slot.intDictionary[key.ToString()];
			}
			return defaultVal;
		}
		/// <summary>
		/// Float counterpart of the lookups above; it never reads ints, so a whole number saved as
		/// int is not seen here.
		/// </summary>
		public  float GetFloat(SaveSlot slot, EnumKeys key, float defaultVal)
		{
			if (slot.floatDictionary.ContainsKey(key.ToString()) == true)
			{
				return slot.floatDictionary[key.ToString()];
			}
			return defaultVal;
		}
		/// <summary>
		/// String lookup used for identity fields and in-app prices; it returns the caller's
		/// fallback, often UNKNOWN, when the key is absent.
		/// </summary>
		public  string GetString(SaveSlot slot, EnumKeys key, string defaultVal)
		{
			if (slot.stringDictionary.ContainsKey(key.ToString()) == true)
			{
				return slot.stringDictionary[key.ToString()];
			}
			return defaultVal;
		}
		#endregion

		/// <summary>
		/// Returns true once: the first call stores the flag, and every later call, in this run or
		/// a future one, returns false.
		/// </summary>
		public  bool ShowAnnouncement()
		{
			if (PlayerPrefs.HasKey("SHOW_ANNOUNCED") == false)
			{
				PlayerPrefs.SetInt("SHOW_ANNOUNCED", 1);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Once HideRaitingWindow has stored its flag, this always returns false and resets the
		/// counter to 0. On the very first call the counter key is absent, so 0 is stored and false
		/// is returned; later calls go through the counter branch.
		/// </summary>
		public  bool ShowRating()
		{
			int counter = 0;
			bool show = false;
			if (PlayerPrefs.HasKey("HIDE_RATING") == false)
			{
				if (PlayerPrefs.HasKey("RATING_COUNTER") == true)
				{
					counter = PlayerPrefs.GetInt("RATING_COUNTER");
					counter++;
					if (counter % 1 == 0)
					{
						counter = 0;
						show = true;
					}
				}
			}
			PlayerPrefs.SetInt("RATING_COUNTER", counter);
			return show;
		}

		/// <summary>
		/// Stores a persistent flag that makes ShowRating return false from then on.
		/// </summary>
		public  void HideRaitingWindow()
		{
			PlayerPrefs.SetInt("HIDE_RATING", 1);
		}

		/// <summary>
		/// Returns true for as long as no SHOW_TUTORIAL key exists in PlayerPrefs.
		/// </summary>
		public  bool ShowTutorial()
		{
			if (PlayerPrefs.HasKey("SHOW_TUTORIAL") == false)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only NotReachable counts as offline; any other reachability value returns true. When
		/// offline, the localized message is sent, with its prefix, to the event dispatcher's error
		/// channel before false is returned.
		/// </summary>
		public  bool CheckConnection()
		{
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				EventDispatcher.GetInstance().TriggerError("###" + TextManager.Instance.msg_CHECK_CONNECTION);
				return false;
			}
			return true;
		}



    }

}
