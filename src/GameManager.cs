/*
 * A persistent singleton that picks the text language from the system language, counts pillars to
 * detect level completion and switches scenes behind a black circle transition. Every scene load
 * goes through WaitLoadScene, which grows the circle for two seconds, loads the scene, shrinks the
 * circle and plays one of BGM0 to BGM2.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoSingleton<GameManager>
{
    public ADControl ADControl;

    public Transform BlackCircle;

    [HideInInspector]
    public bool isChangeLanguage;

    private int pillarCount;

    private void Awake()
    {
        // Any Chinese system language keeps the authored text; any other language sets the flag
        // that makes Langue components show their English string.
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.Chinese 
            || Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            isChangeLanguage = false;
        }
        else
        {
            isChangeLanguage = true;
        }
        
    }

    private void Start()
    {
        MonoSingleton<AudioController>.Instance.BGMPlay("BGM0");
        DontDestroyOnLoad(this);
    }

    public void CheckPillar()
    {
        pillarCount++;
        if (pillarCount==3)
        {
            MonoSingleton<AudioController>.Instance.AudioPlay("CompleteLevel", "CompleteLevel");
            pillarCount = 0;
            LoadNextScene();
        }
    }

    private void LoadNextScene()
    {
        int index = SceneManager.GetActiveScene().buildIndex;
        // From the last scene in build settings the game returns to index 0 and Level is not
        // updated; for example, with 5 scenes, finishing index 4 loads index 0.
        if (index!=SceneManager.sceneCountInBuildSettings-1)
        {
            index++;
            PlayerPrefs.SetInt("Level", index);
        }
        else
        {
            index = 0;
        }
        
        StartCoroutine(WaitLoadScene(index));
    }

    public void LoadScene(int sceneIndex)
    {
        StartCoroutine(WaitLoadScene(sceneIndex));
    }

    IEnumerator WaitLoadScene(int sceneIndex)
    {
        BlackCircle.DOScale(6, 2);

        yield return new WaitForSeconds(2);

        SceneManager.LoadScene(sceneIndex);
        BlackCircle.DOScale(0, 2);
        MonoSingleton<AudioController>.Instance.BGMPlay("BGM"+Random.Range(0,3));
    }
}
