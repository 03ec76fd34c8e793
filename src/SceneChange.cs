/*
 * Loads the scene named TitleScreen whenever its TitleScreen method is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneChange : MonoBehaviour
{
    public void TitleScreen(){
        SceneManager.LoadScene("TitleScreen");
    }
}
