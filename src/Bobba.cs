/*
 * Holds Bobba's scene-wide state behind the static Instance: a life count, a stun timer and a
 * fight timer that drive the fightFX and stunnedFX children and the on-screen labels. Mobs that
 * reach Bobba's head position call Hit, which reports the attack, may report the loss and starts a
 * one-second fight; Stun starts a three-second stun.
 */
using UnityEngine;
using GetOffMyLawn;

public class Bobba : MonoBehaviour
{
	public static Bobba Instance;
	public GameObject head;
	public Dog dog;
	private float _fightTime;
	private float _stunTime;
	/// <summary>
	/// Each Hit takes one; IsAlive turns false at zero.
	/// </summary>
	private int _life = 50;
	private GameObject fightFX;
	private GameObject stunFX;
	public Animator animator;

	void Awake()
	{
		Instance = this;
		stunFX = transform.FindChild("stunnedFX").gameObject;
		fightFX = transform.FindChild("fightFX").gameObject;
	}

	void Update()
	{
		// Only one timer runs per frame, so a fight that was running when a three-second stun
		// began stays frozen until the stun ends.
		if (_stunTime > 0)
			_stunTime -= Time.deltaTime;
		else if (_fightTime > 0)
			_fightTime -= Time.deltaTime;

		if (_fightTime <= 0 && fightFX.gameObject.activeSelf)
			fightFX.gameObject.SetActive(false);
	}

	void OnGUI()
	{
		if (IsStunned())
		{
			if (!stunFX.activeSelf)
				stunFX.SetActive(true);
			GUI.Label(new Rect(10, Screen.height / 2f, 100, 100), "Bobba STUNNED");
		}
		else
		{
			if (stunFX.activeSelf)
				stunFX.SetActive(false);
		}
		if(IsFighting())
			GUI.Label(new Rect(10, Screen.height / 2f, 100, 100), "Bobba FIGHTING");
	}

	public void Hit()
	{
		EventDispatcher.GetInstance().TriggerBobaWasAttacked();
		// Only the hit that takes the last life raises the loss.
		if (_life > 0 && --_life == 0)
			EventDispatcher.GetInstance().TriggerLosser();
		_stunTime = 0;
		// Each hit restarts the fight at one second, so fightFX stays on until one unstunned
		// second has passed after the last hit.
		_fightTime = 1;
		if(!fightFX.gameObject.activeSelf)
			fightFX.gameObject.SetActive(true);
	} 

	public void Stun()
	{
		_stunTime = 3;
	}

	public bool IsAlive()
	{
		return _life > 0;
	}

	public bool IsStunned()
	{
		return _stunTime > 0;
	}

	public bool IsFighting () {
		return _fightTime > 0;
	}

	public void SetBool( AnimBobba anim, bool value )
	{
		animator.SetBool( anim.ToString(), value );
	}
}
