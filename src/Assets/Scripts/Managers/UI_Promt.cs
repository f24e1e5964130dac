/*
 * Singleton prompt panel. ShowPromt activates the panel and shows the text an IPromtable returns,
 * and HidePromt deactivates it.
 */
using TMPro;
using UnityEngine;

public class UI_Promt : MonoBehaviour
{
    public static UI_Promt Instance;

    [SerializeField] private GameObject promtPanel;
    [SerializeField] private TMP_Text promtText;

    private void Awake() => Instance = this;

    public void ShowPromt(IPromtable promt)
    {
        promtPanel.SetActive(true);
        promtText.text = promt.GetPromt();
    }

    public void HidePromt()
    {
        promtPanel.SetActive(false);
    }
}
