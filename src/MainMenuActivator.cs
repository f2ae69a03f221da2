/*
 * Shows the main menu on Awake only when the scene at SceneList.mainScene is not loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuActivator : MonoBehaviour {
    public Transform mainMenuTransform;

    public void Awake() {
        if(!SceneManager.GetSceneByPath(SceneList.mainScene).IsValid()) {
            this.mainMenuTransform.gameObject.SetActive(true);
        }
    }
}
