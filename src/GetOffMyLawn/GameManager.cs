/*
 * Runs a level. Awake publishes the singleton. The Start coroutine resets the alive-enemy count,
 * gathers the five weapon managers under GunManager and enables the dog if the saved armory
 * unlocked it. It then initialises save data, background and UI, equips the shotgun, starts the
 * LevelBuilder at day 1, time of day 1, week 1, and subscribes to the match-finished and
 * weapon-change events. Only one gun is in use at a time, and switching holsters the current one
 * first. LateUpdate turns presses inside the active zone into a world TouchPoint and keeps IsTap
 * set while a press that began right of Bobba is held.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GetOffMyLawn;

namespace GetOffMyLawn
{
	public class GameManager : MonoBehaviour
	{
		[HideInInspector]
		public static GameManager Instance;
		[HideInInspector]
		public Vector3 TouchPoint;
		ShotgunManager ShotgunManager;
		UzziManager UzziManager;
		CrossbowManager CrossbowManager;
		M4A1Manager M4A1Manager;
		FlamethrowerManager FlamethrowerManager;
		public GameObject GunManager;
		public Zalmera.SaveManager savePrefab;
		GetOffMyLawn.GunManager gun;
		Vector3 lastPos;
		private float _radius = 1.0f;
		private bool _isTap;
		[HideInInspector]
		public bool TapGift;

		public bool IsTap
		{
			get
			{
				return _isTap;
			}
			set
			{
				_isTap = value;
			}
		}

		[HideInInspector]
		public bool IsGameRunning = true;

		EventDispatcher.MatchFinished onMatchFinished;

		void Awake()
		{
			Instance = this;
		}

		IEnumerator Start()
		{
			ResetStaticFLags();
			if (GunManager == null)
			{
				Debug.LogError("Pleas set GunManager reference");
			}
			ShotgunManager = GunManager.GetComponentInChildren<ShotgunManager>();
			UzziManager = GunManager.GetComponentInChildren<UzziManager>();
			CrossbowManager = GunManager.GetComponentInChildren<CrossbowManager>();
			M4A1Manager = GunManager.GetComponentInChildren<M4A1Manager>();
			FlamethrowerManager = GunManager.GetComponentInChildren<FlamethrowerManager>();

			// If Dog is unlocked - enable it on the level
			if ( DataStorage.Instance.SavedArmory.Dog.IsUnlocked )
				Bobba.Instance.dog.gameObject.SetActive( true );

			// The three init steps share one try, so if InitSaved throws, InitBG and InitUI are
			// skipped and only the message is printed; setup then carries on with the shotgun and
			// level builder.
			try
			{
				InitSaved();
				InitBG();
				InitUI();
			}
			catch (System.Exception e)
			{
				print(e.Message);
			}

			gun = ShotgunManager;
			gun.Use();
			LevelBuilder levelBuilder = gameObject.GetComponentInChildren<LevelBuilder>();
			levelBuilder.Initialize(new CheckPoint()
			{
				Day = 1,
				TimeOfDay = 1,
				Week = 1
			});
			// Added each time the scene starts, and removed from the long-lived dispatcher in OnDestroy.
			EventDispatcher.GetInstance().OnMatchFinished += onMatchFinished = () => 
			{
				print("Game over!!! pew pew");
			};

			EventDispatcher.GetInstance().OnChangeWeapon += HandleOnChangeWeapon;
			yield return new WaitForSeconds(15);
		}

		void OnDestroy()
		{
			EventDispatcher.GetInstance().OnMatchFinished -= onMatchFinished;
			EventDispatcher.GetInstance().OnChangeWeapon -= HandleOnChangeWeapon;
		}

		public void ResetToShotgun()
		{
			if (gun != null)
				gun.Holster();
			gun = ShotgunManager;
			if (gun != null)
				gun.Use();
		}

		void HandleOnChangeWeapon(UIWeapon item)
		{
			if (gun != null)
				gun.Holster();
			// A weapon type not listed here leaves gun unchanged, so the gun just holstered is
			// used again.
			switch (item.Type)
			{
				case Weapon.Types.Shotgun:
					gun = ShotgunManager;
					break;
				case Weapon.Types.Crossbow:
					gun = CrossbowManager;
					break;
				case Weapon.Types.M4A1:
					gun = M4A1Manager;
					break;
				case Weapon.Types.Uzzi:
					gun = UzziManager;
					break;
				case Weapon.Types.FlameThrower:
					gun = FlamethrowerManager;
					break;
			}
			if (gun != null)
				gun.Use();
		}

		void InitSaved()
		{
			// Only when no SaveManager exists yet is the prefab spawned and the saved checkpoint
			// set to day 1, time of day 1, week 1.
			if ( Zalmera.SaveManager.Instance == null )
			{
				Instantiate( savePrefab );
				SaveSlot saveSlot = new SaveSlot();
				DataStorage.Instance.SavedCheckPoint.Day = 1;
				DataStorage.Instance.SavedCheckPoint.TimeOfDay = 1;
				DataStorage.Instance.SavedCheckPoint.Week = 1;
			}
		}

		void InitBG()
		{
			GameObject.FindWithTag( "RootBG" ).GetComponent<RootIngameBg>().Init();
		}

		void InitUI()
		{
			GameObject.FindWithTag( "RootUI" ).GetComponent<UIRootIngame>().Init();
		}

		void ResetStaticFLags()
		{
			AbstractEnemy.AliveEnemies = 0;
		}


		void LateUpdate()
		{
			// While TapGift is set, all input is ignored, including the button release that would
			// otherwise clear IsTap.
			if (TapGift)
				return;
			if (Input.GetMouseButtonDown(0))
			{
				if (Utils.InActiveZone())
				{
					var worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					// The touch point takes this object's z instead of the camera-derived z.
					TouchPoint = new Vector3(worldPoint.x, worldPoint.y, transform.GetPositionZ());
					lastPos = TouchPoint;
					// IsTap only turns on for presses that start right of Bobba; dragging keeps
					// its value, and the release clears it wherever it happens.
					if (TouchPoint.x > Bobba.Instance.gameObject.transform.position.x)
						IsTap = true;
				}
			}
			else if (Input.GetMouseButton(0))
			{
				if (Utils.InActiveZone())
				{
					var worldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					TouchPoint = new Vector3(worldPoint.x, worldPoint.y, transform.GetPositionZ());
					lastPos = TouchPoint;
				}
			}
			else if (Input.GetMouseButtonUp(0))
			{
				IsTap = false;
			}
		}
	}
}
