/*
 * Holds inspector references to a start button and a text label, with no logic.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyAdBanner_Script : MonoBehaviour {

    public GameObject StartGameButton;

    public Text text;

}
