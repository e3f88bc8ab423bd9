/// <summary>
/// The clips the game plays.
/// </summary>
public enum AUDIO_NAME
{
	Music_Menu,
	ButtonPress,
}

/// <summary>
/// Music and sound effects at the volumes set in GameData. The clips are blank placeholders and
/// there is no sound device, so this keeps what plays and how loud.
/// </summary>
public class AudioController
{
	public static AUDIO_NAME music;
	public static bool musicPlaying;
	public static AUDIO_NAME lastSound;
	public static float soundVolume = 1f;
	public static float musicVolume = 1f;

	public static void playSound(AUDIO_NAME name)
	{
		if (name.ToString().StartsWith("Music_"))
		{
			music = name;
			musicPlaying = true;
		}
		else
		{
			lastSound = name;
		}
	}

	public static void resumeSounds()
	{
		musicPlaying = true;
	}

	public static void stopAllSounds()
	{
		musicPlaying = false;
	}

	public static void SetSoundVolume()
	{
		soundVolume = GameData.ReadMusic(0) / 255f;
	}

	public static void SetMusicVolume()
	{
		musicVolume = GameData.ReadMusic(1) / 255f;
	}
}
