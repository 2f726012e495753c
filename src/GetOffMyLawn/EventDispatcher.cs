/*
 * Acts as the central publish–subscribe hub for game events. Each event has its own delegate type
 * and a Trigger method that calls the subscribers only when at least one is attached, so raising
 * an event nobody listens to does nothing. The dispatcher is a lazily created singleton reached
 * through GetInstance. Most events belong to that instance, but CoinMiss and CoinTap are static
 * and are used through the class. Handlers stay attached until they remove themselves, as
 * GameManager does in OnDestroy.
 */
using UnityEngine;

namespace GetOffMyLawn
{
    /// <summary>
    /// It is not a MonoBehaviour, so it has no scene lifetime, and the static instance carries over
    /// across scene loads.
    /// </summary>
    public class EventDispatcher
    {
        #region Variables

        /// <summary>
        /// Created on first use and never cleared, so handlers added by a scene outlive that scene
        /// unless removed.
        /// </summary>
        private static EventDispatcher _instance;

        /// <summary>
        /// Private, so code outside the class can only reach the dispatcher through GetInstance.
        /// </summary>
        private EventDispatcher()
        {
        }

        #endregion
        
        #region Events

        /// <summary>
        /// OnCoinMiss and OnCoinTap are static, unlike the other events: they are attached to and
        /// raised through the class itself, not through the GetInstance object.
        /// </summary>
        public static event CoinMiss OnCoinMiss;
        public delegate void CoinMiss(Vector3 position, bool showOverlay);

        public static event CoinTap OnCoinTap;
        public delegate void CoinTap(int coinsCollected);

        /// <summary>
        /// Priest raises this with 0.5 hitpoints on each heal burst.
        /// </summary>
        public event Heal OnHeal;
        public delegate void Heal(float hitpoints);

        public event UpdateUICircle OnUpdateUICircle;
        /// <summary>
        /// Both arguments are passed through untouched; TriggerUpdateUICircle supplies -1 for
        /// amount when the caller leaves it out.
        /// </summary>
        public delegate void UpdateUICircle(string type, int amount);

        public event SelectedLevel OnSelectedLevel;
        public delegate void SelectedLevel();

        public event ShowWinInapp OnShowWinInapp;
        public delegate void ShowWinInapp();

        public event ShowWinLives OnShowWinLives;
        public delegate void ShowWinLives();

        public event ShowWinInfo OnShowWinInfo;
        /// <summary>
        /// TriggerShowWinInfo defaults delay to 0, so callers may omit it.
        /// </summary>
        public delegate void ShowWinInfo(string message, UIWindowInfo.Type type, float delay);

        public event ShowScreenBlack OnShowScreenBlack;
        public delegate void ShowScreenBlack();

        public event HideScreenBlack OnHideScreenBlack;
        public delegate void HideScreenBlack();

        public event NewGift OnNewGift;
        /// <summary>
        /// itemType is typed as object, so each listener must check or cast it to the item kind it
        /// expects.
        /// </summary>
        public delegate void NewGift(object itemType, int numOfItems);

        public event NewGiftAdded OnNewGiftAdded;
        public delegate void NewGiftAdded(UIItem uiItem);

        public event ChangeWeapon OnChangeWeapon;
        public delegate void ChangeWeapon(UIWeapon item);

        public event ShowMsgBox OnShowMsgBox;
        public delegate void ShowMsgBox(string objName, string message = "");

        public event FocusShopCategory OnFocusShopCategory;
        public delegate void FocusShopCategory(EnumShop type);

        public event UpdateValues OnUpdateValues;
        public delegate void UpdateValues();

        public event PauseMatch OnPauseMatch;
        public delegate void PauseMatch(bool isPause);

        public event LastSeconds OnLastSeconds;
        public delegate void LastSeconds(int seconds);

        public event Losser OnLosser;
        public delegate void Losser();
        /// <summary>
        /// GameManager subscribes a handler here at level start and removes it in OnDestroy.
        /// </summary>
        public event MatchFinished OnMatchFinished;
        public delegate void MatchFinished();
        public event NewWave OnNewWave;
        public delegate void NewWave();
        /// <summary>
        /// Raised at the start of every Bobba.Hit call, before the life check, so it still fires
        /// once life is already zero.
        /// </summary>
        public event BobaWasAttacked OnBobaWasAttacked;
        public delegate void BobaWasAttacked();
        /// <summary>
        /// Raised by Dog once per leap whose target still exists on landing, even when no enemy
        /// component is found to kill.
        /// </summary>
        public event DogAttack OnDogAttack;
        public delegate void DogAttack();
        public delegate void Throw(string what, Vector3 where);
        public event ThrowExplosive OnThrowExplosive;
        /// <summary>
        /// Carries an Explosive.Types value and a world position; ThrowDefence mirrors it with
        /// Defence.Types.
        /// </summary>
        public delegate void ThrowExplosive(Explosive.Types type, Vector3 position);
        public event ThrowDefence OnThrowDefence;
        public delegate void ThrowDefence(Defence.Types type, Vector3 position);
        public event StartMission OnStartMission;
        public delegate void StartMission();
        public event NewCoin OnNewCoin;
        public delegate void NewCoin(Vector3 targetPosition, int coinValue);
        public event Missed OnMissed;
        public delegate void Missed(Vector3 targetPosition);
        public event NewLife OnNewLife;
        public delegate void NewLife();
        public event CounterFinished OnCounterFinished;
        public delegate void CounterFinished();
        public event AbortMission OnAbortMission;
        public delegate void AbortMission();
        public event Succeeded OnSucceeded;
        public delegate void Succeeded(string msg);
        public event Error OnError;
        public delegate void Error(string err);

        #endregion
        
        #region CoinMiss

        /// <summary>
        /// Each trigger checks for null first because an event with no subscribers is null, and
        /// invoking it would throw NullReferenceException.
        /// </summary>
        public static void TriggerCoinMiss(Vector3 position, bool showOverlay)
        {
            if (OnCoinMiss != null)
            {
                // Handlers run synchronously in subscription order on the caller's thread; if one
                // throws, the rest are skipped and the exception reaches the caller.
                OnCoinMiss(position, showOverlay);
            }
        }
        #endregion

        #region CoinTap

        /// <summary>
        /// Static like its event, so it is called as EventDispatcher.TriggerCoinTap without
        /// GetInstance.
        /// </summary>
        public static void TriggerCoinTap(int coinsCollected)
        {
            if (OnCoinTap != null)
            {
                OnCoinTap(coinsCollected);
            }
        }
        #endregion

        #region UpdateUICircle

        public void TriggerUpdateUICircle(string type, int amount = -1)
        {
            if(OnUpdateUICircle != null)
            {
                OnUpdateUICircle(type, amount);
            }
        }

        #endregion

        #region Heal

        /// <summary>
        /// Passes the amount through unchanged; with Priest's bursts of 0.5 every 0.2 s plus a
        /// frame, listeners get just under 2.5 per second for each enabled Priest.
        /// </summary>
        public void TriggerHeal(float amount)
        {
            if(OnHeal != null)
            {

                OnHeal(amount);
            }
        }

        #endregion

        #region SelectedLevel

        public void TriggerSelectedLevel()
        {
            if(OnSelectedLevel != null)
            {
                OnSelectedLevel();
            }
        }
        #endregion

        #region WindowNotEnoughCoins

        public void TriggerShowWinInapp()
        {
            if(OnShowWinInapp != null)
            {
                OnShowWinInapp();
            }
        }
        #endregion

        #region WindowNotEnoughLives

        public void TriggerShowWinLives()
        {
            if(OnShowWinLives != null)
            {
                OnShowWinLives();
            }
        }
        #endregion

        #region WindowInfo

        /// <summary>
        /// Forwards message, type and delay in one call; the delay is not applied here, only handed
        /// to listeners.
        /// </summary>
        public void TriggerShowWinInfo(string message, UIWindowInfo.Type type, float delay = 0)
        {
            if(OnShowWinInfo != null)
            {
                OnShowWinInfo(message,type,delay);
            }
        }
        #endregion

        #region ShowScreenBlack

        public void TriggerShowScreenBlack()
        {
            if(OnShowScreenBlack != null)
            {
                OnShowScreenBlack();
            }
        }

        #endregion

        #region TriggerHideScreenBlack

        public void TriggerHideScreenBlack()
        {
            if(OnHideScreenBlack != null)
            {
                OnHideScreenBlack();
            }
        }

        #endregion

        #region NewGift

        public void TriggerNewGift(object itemType, int numOfItems)
        {
            if(OnNewGift != null)
            {
                OnNewGift(itemType,numOfItems);
            }
        }
        #endregion

        #region TriggerNewGiftAdded

        public void TriggerNewGiftAdded(UIItem uiItem)
        {
            if(OnNewGiftAdded != null)
            {
                OnNewGiftAdded(uiItem);
            }
        }
        #endregion

        #region ChangeWeapon

        /// <summary>
        /// GameManager's handler holsters the current gun and uses the one matching item.Type.
        /// </summary>
        public void TriggerChangeWeapon(UIWeapon item)
        {
            if(OnChangeWeapon != null)
            {
                OnChangeWeapon(item);
            }
        }
        #endregion
    
        #region ShowMsgBox

        public void TriggerShowMsgBox(string objName, string message = "")
        {
            if (OnShowMsgBox != null)
            {
                OnShowMsgBox(objName, message);
            }
        }
        #endregion

        #region FocusShopCategory

        public void TriggerFocusShopCategory(EnumShop type)
        {
            if (OnFocusShopCategory != null)
            {
                OnFocusShopCategory(type);
            }
        }
        #endregion

        #region UpdateValues

        public void TriggerUpdateValues()
        {
            if (OnUpdateValues != null)
            {
                OnUpdateValues();
            }
        }
        #endregion

        #region TriggerPauseMatch

        /// <summary>
        /// One event carries both states, and listeners read isPause to tell them apart.
        /// </summary>
        public void TriggerPauseMatch(bool isPause)
        {
            if (OnPauseMatch != null)
            {
                OnPauseMatch(isPause);
            }
        }
        #endregion

        #region TriggerLastSeconds

        public void TriggerLastSeconds(int seconds)
        {
            if (OnLastSeconds != null)
            {
                OnLastSeconds(seconds);
            }
        }
        #endregion

        #region TriggerLosser

        /// <summary>
        /// Bobba.Hit calls this once, on the hit that takes its life count from 1 to 0.
        /// </summary>
        public void TriggerLosser()
        {
            if ( OnLosser != null )
            {
                OnLosser();
            }
        }
        #endregion

        #region MatchFinished
        public void TriggerMatchFinished()
        {
            if (OnMatchFinished != null)
            {
                OnMatchFinished();
            }
        }
        #endregion

        #region NewWave
        public void TriggerNewWave()
        {
            if (OnNewWave != null)
            {
                OnNewWave();
            }
        }
        #endregion

        #region Boba was attacked
        /// <summary>
        /// Called before Bobba updates its life, so a listener calling Bobba.IsAlive sees the state
        /// from before this hit.
        /// </summary>
        public void TriggerBobaWasAttacked()
        {
            if (OnBobaWasAttacked != null)
            {
                OnBobaWasAttacked();
            }
        }
        #endregion

        #region Dog attack
        /// <summary>
        /// Dog calls this after switching fightFX off again, so listeners run once the effect has
        /// ended.
        /// </summary>
        public void TriggerDogAttack()
        {
            if (OnDogAttack != null)
            {
                OnDogAttack();
            }
        }
        #endregion

        #region Throw Explosive

        public void TriggerThrowExplosive(Explosive.Types type, Vector3 position)
        {
            if (OnThrowExplosive != null)
                OnThrowExplosive(type, position);
        }
        #endregion

        #region Throw Defence

        public void TriggerThrowDefence(Defence.Types type, Vector3 position)
        {
            if (OnThrowDefence != null)
                OnThrowDefence(type, position);
        }

        #endregion

        #region StartMission

        public void TriggerStartMission()
        {
            if (OnStartMission != null)
            {
                OnStartMission();
            }
        }

        #endregion

        #region NewCoin

        public void TriggerNewCoin(Vector3 targetPosition, int coinValue)
        {
            if (OnNewCoin != null)
            {
                OnNewCoin(targetPosition,coinValue);
            }
        }

        #endregion

        #region Missed

        public void TriggerMissed(Vector3 targetPosition)
        {
            if (OnMissed != null)
            {
                OnMissed(targetPosition);
            }
        }

        #endregion

        #region NewLife

        public void TriggerNewLife()
        {
            if(OnNewLife != null)
            {
                OnNewLife();
            }
        }
        #endregion

        #region CounterFinished

        public void TriggerCounterFinished()
        {
            if (OnCounterFinished != null)
            {
                OnCounterFinished();
            }
        }
        #endregion

        #region AbortMission

        public void TriggerAbortMission()
        {
            if (OnAbortMission != null)
            {
                OnAbortMission();
            }
        }
        #endregion

        #region Succeeded

        public void TriggerSucceeded(string msg)
        {
            if (OnSucceeded != null)
            {
                OnSucceeded(msg);
            }
        }
        #endregion

        #region Error

        public void TriggerError(string err)
        {
            if (OnError != null)
            {
                OnError(err);
            }
        }
        #endregion

        #region Singleton
        /// <summary>
        /// Creates the dispatcher on the first call and returns that same object on every later
        /// call.
        /// </summary>
        public static EventDispatcher GetInstance()
        {
            if ( _instance == null )
            {
                _instance = new EventDispatcher();
            }
            return _instance;
        }
        #endregion
    }
}
