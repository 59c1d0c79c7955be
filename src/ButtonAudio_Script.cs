/*
 * Plays the UI click sound each time the button on this object is clicked, by spawning a fresh
 * audio object at the button's position.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;



public class ButtonAudio_Script : MonoBehaviour
{
    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(() => InstanceAudio());
    }

    // Update is called once per frame
    void Update()
    {

    }



    void InstanceAudio()
    {
        //生成音频
        GameObject audio = Instantiate(GameManager.manager.audioList.AudioPrefab, transform);
        audio.transform.position = gameObject.transform.position;
        AudioSource audioSource = audio.GetComponent<AudioSource>();
        audioSource.enabled = true; 
        audioSource.clip = GameManager.manager.audioList.UIClick;
        audioSource.loop = false;
        // AudioPlay_Script destroys the spawned object when its clip ends; without it each click
        // would leave another object behind.
        audio.AddComponent<AudioPlay_Script>();
        audioSource.Play();
    }
}
