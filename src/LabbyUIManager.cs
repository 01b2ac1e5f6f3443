/*
 * Lobby screen that binds the quit, start and continue buttons and lets a two-finger pinch step
 * through the screen's child objects, showing one at a time. Children are collected only when the
 * running application's identifier equals the identifier field. A pinch that widens the finger gap
 * by more than half moves to the next child, and one that narrows it below two thirds moves back;
 * each step resets the reference distance.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LabbyUIManager : MonoBehaviour
{
    public string identifier;

    /// <summary>
    /// currentIndex points into this list and starts at 0; each step deactivates the entry at
    /// currentIndex and activates its neighbour.
    /// </summary>
    List<GameObject> UIList = new List<GameObject>();
    private int currentIndex;
    private int singleTouchIndex;
    private int doubleTouchIndex;
    private float zoomDistance;
    void Start()
    {
        if (Application.identifier.Equals(identifier))
        {
            foreach (Transform item in transform)
            {
                UIList.Add(item.gameObject);
            }
        }
        EventTriggerListener.Get(transform.Find("QuitGame").gameObject).onUp = OnQuitGame;
        EventTriggerListener.Get(transform.Find("StartGame").gameObject).onUp = OnStartGame;
        EventTriggerListener.Get(transform.Find("ContinueGame").gameObject).onUp = OnContinueGame;
        
    }

    private void Update()
    {
        if (Input.touchCount > 0)
        {
            // Each touch is handled in turn, so when two fingers move, the pinch test can run
            // twice in one frame.
            for (int i = 0; i < Input.touchCount; i++)
            {
                TouchDispose(Input.GetTouch(i));
            }
        }
    }

    /// <summary>
    /// The first finger's id is saved on a one-touch Began and the second on a two-touch Began.
    /// A pinch is measured between the two touches down, whatever their ids.
    /// </summary>
    private void TouchDispose(Touch touch)
    {

        if (touch.phase == TouchPhase.Began)
        {
            // touchCount counts every finger down this frame, so the reference distance is taken
            // when the second finger lands.
            if (Input.touchCount == 2)
            {
                doubleTouchIndex = touch.fingerId;
                zoomDistance = GetDoubleTouchDistance();
            }
            else if (Input.touchCount == 1)
            {
                singleTouchIndex = touch.fingerId;
            }
        }
        else if (touch.phase == TouchPhase.Moved && Input.touchCount == 2)
        {
            // For example, with a starting gap of 200 pixels, the view moves forward once the gap
            // exceeds 300 and back once it drops below about 133. The new gap then becomes the
            // reference, so one long pinch can step several times.
            if (zoomDistance * 1.5f < GetDoubleTouchDistance())
            {
                // At the last child the index stays put and an error sound plays instead.
                if (currentIndex!=UIList.Count-1)
                {
                    UIList[currentIndex].SetActive(false);
                    currentIndex++;
                    UIList[currentIndex].SetActive(true);
                    MonoSingleton<AudioController>.Instance.AudioPlay("ZoomIn", "ZoomIn");
                }
                else
                {
                    MonoSingleton<AudioController>.Instance.AudioPlay("Error", "Error2");
                }
                
                zoomDistance = GetDoubleTouchDistance();
            }
            else if (GetDoubleTouchDistance() < zoomDistance / 1.5f)
            {
                if (currentIndex!=0)
                {
                    UIList[currentIndex].SetActive(false);
                    currentIndex--;
                    UIList[currentIndex].SetActive(true);
                    MonoSingleton<AudioController>.Instance.AudioPlay("ZoomOut", "Shrink");
                }
                else
                {
                    MonoSingleton<AudioController>.Instance.AudioPlay("Error", "Error2");
                }
                zoomDistance = GetDoubleTouchDistance();
            }
        }

    }

    private float GetDoubleTouchDistance()
    {

        return Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
    }

    private void OnQuitGame(GameObject go)
    {
        Application.Quit();
    }

    private void OnStartGame(GameObject go)
    {
        MonoSingleton<GameManager>.Instance.LoadScene(1);
        gameObject.SetActive(false);
    }

    private void OnContinueGame(GameObject go)
    {
        if (PlayerPrefs.HasKey("Level"))
        {
            MonoSingleton<GameManager>.Instance.LoadScene(PlayerPrefs.GetInt("Level"));
        }
        else
        {
            MonoSingleton<GameManager>.Instance.LoadScene(1);
        }
        gameObject.SetActive(false);
    }
}
