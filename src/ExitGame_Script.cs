/*
 * Logs an error-level message and quits the application when ExitGame is called.
 */
using UnityEngine;

public class ExitGame_Script : MonoBehaviour
{
 public  void ExitGame()
    {
        Debug.LogError("借宿");
        Application.Quit();
    }

}
