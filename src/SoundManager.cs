using UnityEngine;

public enum PlayerSoundState
{
	None,
	CoinPickup,
	Dead
}

public enum BGMSoundTypes
{
	Opening,
	InGame
}

public enum DialogSoundTypes
{
	None,
	Damage1,
	Damage2,
	GameOver,
	GameStart
}

/// <summary>
/// Plays what the other scripts ask for through the static states. Clearing bPlaySoundOnce lets
/// the music of bgmCurrState play; a player or dialog state that is set plays once and is cleared.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static PlayerSoundState playerCurrState;
	public static BGMSoundTypes bgmCurrState;
	public static DialogSoundTypes dialogCurrState;
	public static bool bPlaySoundOnce;
	
	public AudioSource musicSource;
	public AudioSource playerSource;
	public AudioSource dialogSource;
	
	// Indexed by the enum values above.
	public AudioClip[] bgmClips;
	public AudioClip[] playerClips;
	public AudioClip[] dialogClips;
	
	void Update()
	{
		if(!bPlaySoundOnce)
		{
			musicSource.clip = bgmClips[(int)bgmCurrState];
			musicSource.Play();
			bPlaySoundOnce = true;
		}
		
		if(playerCurrState != PlayerSoundState.None)
		{
			playerSource.clip = playerClips[(int)playerCurrState];
			playerSource.Play();
			playerCurrState = PlayerSoundState.None;
		}
		
		if(dialogCurrState != DialogSoundTypes.None)
		{
			dialogSource.clip = dialogClips[(int)dialogCurrState];
			dialogSource.Play();
			dialogCurrState = DialogSoundTypes.None;
		}
	}
}
