/*
 * In-level UI that binds the hint, menu, music, reset and lobby buttons through
 * EventTriggerListener release handlers and reveals the hint text after a rewarded ad closes. The
 * menu buttons sit under a Mask child that the Menu and Close buttons show and hide. Lobby and
 * reset both load scenes through GameManager.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameUIManager : MonoBehaviour
{
    public string hint;

    void Start()
    {
        EventTriggerListener.Get(transform.Find("HintButton").gameObject).onUp = OnHintUp;
        EventTriggerListener.Get(transform.Find("Mask").Find("Labby").gameObject).onUp = OnBackLabby;
        EventTriggerListener.Get(transform.Find("Mask").Find("Music").gameObject).onUp = OnMusic;
        EventTriggerListener.Get(transform.Find("Mask").Find("Reset").gameObject).onUp = OnReset;
        EventTriggerListener.Get(transform.Find("Menu").gameObject).onUp = OnShowMenu;
        EventTriggerListener.Get(transform.Find("Mask").Find("Close").gameObject).onUp = OnCloseMenu;

    }

    private void OnHintUp(GameObject go)
    {
        // The callback is set before ShowAd so that the ad's close event types the hint; because
        // the ad controller holds a single callback, each press overwrites whatever was set
        // before.
        MonoSingleton<GameManager>.Instance.ADControl.AwardADShowCallback = SetHintText;
        MonoSingleton<GameManager>.Instance.ADControl.ShowAd();
    }

    private void OnBackLabby(GameObject go)
    {
        MonoSingleton<GameManager>.Instance.LoadScene(0);
    }

    private void OnMusic(GameObject go)
    {
        // Only the Play and Stop states are acted on; any other state leaves the music unchanged.
        if (MonoSingleton<AudioController>.Instance.bgmState==PlayState.Play)
        {
            MonoSingleton<AudioController>.Instance.BGMPause();
        }
        else if(MonoSingleton<AudioController>.Instance.bgmState == PlayState.Stop)
        {
            MonoSingleton<AudioController>.Instance.BGMReplay();
        }
    }

    private void OnReset(GameObject go)
    {
        MonoSingleton<GameManager>.Instance.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    private void OnShowMenu(GameObject go)
    {
        transform.Find("Mask").gameObject.SetActive(true);
    }

    private void OnCloseMenu(GameObject go)
    {
        transform.Find("Mask").gameObject.SetActive(false);
    }

    private void SetHintText()
    {
        transform.Find("HintText").GetComponent<Text>().DOText(hint, 5);
    }
}
