/*
 * Tracks the player's health, applies damage and handles death and revival. A death saves the high
 * score and the coin total to PlayerPrefs, shows the game-over screen, clears creeps and
 * obstacles, and stops the motor. A hit that leaves health at or above the phase's health fraction
 * resets the static speed-up timer that CharacterMovement owns. ContinueGame spends one stored key
 * to revive the player and restores the forward speed saved in __orignalSpeed.
 */
using UnityEngine;
using System.Collections;
using P31RestKit;
using System.Collections.Generic;

public class CharacterHealth : MonoBehaviour
{
    #region Serialized Fiels
    public GameOver gameOverRef;
    public GamePause pauseObject;
    public int maxHealth;
    public int health;
	/// <summary>
	/// Set back to nHitMax in Start and again on every continue.
	/// </summary>
	public int nHitLimit;
	public int nHitMax;
    public bool invincible;
    public bool dead;
    public bool visited;
    public GameObject damagePrefab;
    public GameObject zombieDeathSplat;
    public CharacterScript2 controller;
    public GameOver gameOverComponent;
    public ClickPlayAgain playAgainRef;
    #endregion
    #region Public Fields
    /// <summary>
    /// Forward speed captured at each OnDamage call and again in DeathDelay, just before the speed
    /// is zeroed; ContinueGame puts it back.
    /// </summary>
    [HideInInspector]
    public float __orignalSpeed;
    #endregion
    #region Private Fiels
    /// <summary>
    /// Cleared on death and set on a successful continue.
    /// </summary>
    private bool GameContinued;
    private int _tempKey;
    private int randomChoiceForSound;
    #endregion
    #region Built-In Function
    private void Start()
    {
		// Keeps the device screen from dimming during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
        // Taken from the parent object, so this component must sit on a child of the object that
        // holds CharacterScript2.
        controller = transform.parent.GetComponent<CharacterScript2>();        		
		nHitLimit = nHitMax;	
    }
    #endregion 
    #region Public Functions

    /// <summary>
    /// The speed is recorded even when the hit is then ignored, as it is for invincible or negative
    /// amounts. A zero amount still goes through and plays a damage sound.
    /// </summary>
    public void OnDamage(int amount)
    {
        __orignalSpeed=controller.motor.SpeedFwd;

    if (invincible)
    {
            return;

    }
    if (amount < 0)
    {
            return;

    }
        

    health -= amount;
        // Random.Range with int bounds excludes the upper bound, so this gives 0 or 1 and each
        // damage clip is picked half the time.
        randomChoiceForSound = Random.Range(0,2);
        if (randomChoiceForSound == 0)
        {                        
            SoundManager.dialogCurrState = DialogSoundTypes.Damage1;
        }
        else
        {
            SoundManager.dialogCurrState = DialogSoundTypes.Damage2;
        }

        // Death.	
        if (health <= 0)
    {
        dead = true;
            SoundManager.dialogCurrState = DialogSoundTypes.GameOver;
            int highscore = GameScore.CalculateScore();
            if (highscore > PlayerPrefs.GetInt("C_HIGHSCORE", 0)) // if score> stored score
            {
                PlayerPrefs.SetInt("C_HIGHSCORE", highscore);// storing new highscore
                PlayerPrefs.SetInt("Sealed", 0);
                PlayerPrefs.SetInt("Posted", 0);
            }
            // collecting coins (this+alreadycollected)

            int coins = PlayerPrefs.GetInt("C_COINS", 0);
            coins += GameScore.coinsCollected;
            coins += GameScore.zombieKilled;
                        
            PlayerPrefs.SetInt("C_COINS", coins); // stored the coins we have
            PlayerPrefs.SetInt("Sealed", 0);
            PlayerPrefs.SetInt("Posted", 0);
            GameScore.CalculateScore();
            GameContinued = false;
            gameOverRef.EnableGameOver(); //showing gameOver Screen 

            controller.DeleteExistingCreeps();
            controller.DeleteExistingObstacles();
            controller.motor.enabled = false;
            if (controller != null)
            {
                StartCoroutine("DeathDelay");
            }
        }
    else if (health >= maxHealth * controller.aPhases[controller.nCurPhase].fHealthLimit)
        {
			// These statics drive the periodic speed-up in CharacterMovement.Update, so zeroing
			// them returns the multiplier to 1x. The limits match the 2x and 0.7x that
			// CharacterMovement.Start sets.
			CharacterMovement.nHitTimer = 0;
			CharacterMovement.fTimerCount = 0f;		
			controller.motor.SpeedFwdTmp = controller.aPhases[controller.nCurPhase].fFwdSpeed;
			controller.motor.SpeedFwdLimitUp = controller.motor.SpeedFwdTmp * 2f;
			controller.motor.SpeedFwdLimitDown = controller.motor.SpeedFwdTmp * 0.7f;
            // Counted only in this branch, not on death or on hits below the limit.
            GameScore.hits += 1;
        }
    }
    #endregion


    /// <summary>
    /// Saves the current speed, stops forward motion, switches the player sound to Dead, then waits
    /// 4 seconds.
    /// </summary>
    private IEnumerator DeathDelay()
    {
        __orignalSpeed = controller.motor.SpeedFwd;
        controller.motor.SpeedFwd = 0f;
        SoundManager.playerCurrState = PlayerSoundState.Dead;
                
        yield return new WaitForSeconds(4f);
    }

    #region Helper Functions

    /// <summary>
    /// Does nothing unless at least one key is stored. It resets health, state and the pause menu,
    /// unpauses through pauseObject if paused, and restores speed before it hides the game-over
    /// screen.
    /// </summary>
    public void ContinueGame()
    {
        _tempKey = PlayerPrefs.GetInt("C_KEY", 0); // key decrement after every use

        Debug.Log(_tempKey);
        if (_tempKey >0)
        {
            controller.motor.enabled = true;
            GameContinued = true;
            health = maxHealth;
            dead = false;
            nHitLimit = nHitMax;
            StaticVariables.bShowPauseMenu = false;
            if (GamePause.isPaused)
            {
                pauseObject.OnClick();
            }

            controller.motor.SpeedFwd = __orignalSpeed;
            
            gameOverRef.DisableGameOver();
            // The prefix decrement stores one key fewer, so 3 becomes 2.
            PlayerPrefs.SetInt("C_KEY", --_tempKey);

        }
    }

    #endregion
}
