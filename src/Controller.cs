using UnityEngine;

/// <summary>
/// The player: registers itself with GameManager when it wakes and dies when an enemy or the
/// clock kills it.
/// </summary>
public class Controller : MonoBehaviour {

	public PlayerState BehaviorState = new PlayerState();
	
	void Awake()
	{
		PersistentSingleton<GameManager>.Instance.Player = this;
	}
	
	/// <summary>
	/// The player dies and loses a life; the death panel shows, or the buy-lives offer when no life
	/// is left.
	/// </summary>
	public void EnemyKillPlayer()
	{
		BehaviorState.IsDead = true;
		BehaviorState.CanMoveFreely = false;
		BehaviorState.CanJump = false;
		
		PersistentSingleton<GameManager>.Instance.Lifes--;
		if(PersistentSingleton<GameManager>.Instance.Lifes>0)
		{
			UIManager.Instance.SetActiveUIPlayerDie(true);
		}
		else
		{
			UIManager.Instance.SetActiveUIBuy5Lifes(true);
		}
	}
}

public class PlayerState {

	public bool IsDead;
	public bool Burn;
	public bool CanMoveFreely = true;
	public bool CanJump = true;
}
