/*
 * Dog readiness bar. Init subscribes to dog attacks, clears DogMayAttack and starts a 3-second
 * fill, and DogMayAttack is set only when the fill completes. Each attack clears the flag, drains
 * the bar in 0.2 s and then starts the refill again.
 */
using UnityEngine;
using GetOffMyLawn;
using UnityEngine.UI;

public class UIDog : UIBar 
{
	private const float rechargeTime = 3.0f;
	private const float dischargeTime = 0.2f;

	public void Init()
	{
		EventDispatcher.GetInstance().OnDogAttack += HandleOnDogAttack;
		imgBar.fillAmount = 0;
		DataStorage.Instance.DogMayAttack = false;
		Regenerate ();
	}

	void HandleOnDogAttack ()
	{
		DataStorage.Instance.DogMayAttack = false;
		iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", dischargeTime, "onupdate", "OnUpdate", "oncompletetarget", this.gameObject, "oncomplete", "Regenerate"));
	}

	void Regenerate()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", rechargeTime, "onupdate", "OnUpdate", "oncompletetarget", this.gameObject, "oncomplete", "OnCompleteRegeneration"));
	}

	void OnUpdate(float val)
	{
		imgBar.fillAmount = val;
	}

	void OnCompleteRegeneration()
	{
		DataStorage.Instance.DogMayAttack = true;
	}

	void OnDestroy()
	{
		EventDispatcher.GetInstance().OnDogAttack -= HandleOnDogAttack;
	}

}
