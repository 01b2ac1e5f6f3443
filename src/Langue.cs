/*
 * Replaces this object's Text with the English string when GameManager's language flag is set.
 */
using UnityEngine;
using UnityEngine.UI;
public class Langue : MonoBehaviour
{
    public string en;
    void Start()
    {
        if (MonoSingleton<GameManager>.Instance.isChangeLanguage)
        {
            GetComponent<Text>().text = en;
        }
    }
}
