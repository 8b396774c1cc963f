/*
 * Routes the console's sound requests to two AudioSources. Short effects go through effectSource
 * with PlayOneShot, so they can overlap. The looping high-speed sound has its own source, so
 * stopping it leaves effects playing. Every play call first checks SaveManager.audioEnabled;
 * stopping does not.
 */
using UnityEngine;

/// <summary>
/// Plays the console's sounds; all are silent while SaveManager.audioEnabled is not 1.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    public AudioSource effectSource;
    public AudioSource highSpeedSource;
    public AudioClip gameStartClip;
    public AudioClip gameOverClip;
    public AudioClip gameWinClip;
    public AudioClip clickButtonClip;
    public AudioClip explosionPlayerClip;
    public AudioClip highSpeedClip;

    protected AudioManager()
    {
    }

    public void GameStart()
    {
        Play(gameStartClip);
    }

    public void GameOver()
    {
        Play(gameOverClip);
    }

    public void GameWin()
    {
        Play(gameWinClip);
    }

    public void ClickButton()
    {
        Play(clickButtonClip);
    }

    public void PlayExpolosionPLayer()
    {
        Play(explosionPlayerClip);
    }

    /// <summary>
    /// Loops until StopHighSpeed.
    /// </summary>
    public void PlayHighSpeed()
    {
        if (SaveManager.audioEnabled == 1)
        {
            // The clip and loop flag are set on each call, so the source needs no setup in the
            // scene.
            highSpeedSource.clip = highSpeedClip;
            highSpeedSource.loop = true;
            highSpeedSource.Play();
        }
    }

    public void StopHighSpeed()
    {
        // ChangeAudioState does not touch the sources, so a loop that is already playing keeps
        // going until this is called.
        highSpeedSource.Stop();
    }

    /// <summary>
    /// Turns the sound on (1) or off (0).
    /// </summary>
    public void ChangeAudioState()
    {
        // Any value other than 1 becomes 1, and 1 becomes 0.
        SaveManager.audioEnabled = SaveManager.audioEnabled == 1 ? 0 : 1;
    }

    private void Play(AudioClip clip)
    {
        if (SaveManager.audioEnabled == 1)
        {
            // PlayOneShot layers the clip over whatever the source is already playing.
            effectSource.PlayOneShot(clip);
        }
    }
}
