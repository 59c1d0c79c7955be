/*
 * Keeps an AudioSource's volume in step with the saved main or game volume setting, chosen by
 * audioType. Game sounds are also stopped while the game is stopped. The GameManager is cached on
 * the first frame where it exists, so nothing happens before the manager is ready.
 */
using UnityEngine;



public class SetAudio_Script : MonoBehaviour
{
    GameManager manager;
    float OldValue = -1;

    public AudioType audioType;

    AudioSource audioSource;

    bool stop;

    void Start()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
    }

    void Update()
    {
        if (GameManager.manager && !manager)
        {
            manager = GameManager.manager;
        }
            

        if (manager)
        {
            switch (audioType)
            {
                case AudioType.BGAudio:
                    // Volume is only written when the setting changes; OldValue starts at -1, which
                    // no setting has, so the first setting is always applied.
                    if (OldValue != manager.loadSaveData.SettingMainAduio)
                    {
                        OldValue = manager.loadSaveData.SettingMainAduio;
                        audioSource.volume = OldValue;
                    }
                    break;
                case AudioType.GameAudio:
                    if (OldValue != manager.loadSaveData.SettingGameAudio)
                    {
                        OldValue = manager.loadSaveData.SettingGameAudio;
                        audioSource.volume = OldValue;
                    }
                    // While stopGame is set, the source is stopped each frame and stop records
                    // that it was playing. When stopGame clears, only a source that was playing is
                    // restarted, and it starts from the beginning because Stop rewinds the clip.
                    if (GameManager.manager.stopGame)
                    {
                        if (audioSource.isPlaying)
                        {
                            stop = true;
                        }
                        audioSource.Stop();
                    }
                    else{
                        if (stop)
                        {
                            stop = false;
                            audioSource.Play();
                        }
                    } 
                    break;
            }
        }

    }
}
