/*
 * Destroys its own game object once the attached AudioSource is no longer playing, so one-shot
 * sound objects remove themselves.
 */
using UnityEngine;


public class AudioPlay_Script : MonoBehaviour
{

    public bool setaduio;
    public AudioSource audioSource;
    float time;
    public float max;

    bool stop;


    void Start()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()        
    {
        if (!audioSource.isPlaying)
        {
            Destroy(gameObject);
        }

    }

}
