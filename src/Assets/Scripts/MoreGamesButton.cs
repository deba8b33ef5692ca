/*
 * Opens a store search through Application.OpenURL when invoked, using an address set in Start;
 * before Start has run, the call does nothing.
 */
using UnityEngine;

public class MoreGamesButton : MonoBehaviour
{
    private string _url;

    private void Start()
    {
        /* Android */
        _url = "market://search?q=Sellador";
    }

    public void OpenMoreGames()
    {
        if (_url != null)
        {
            Application.OpenURL(_url);
        }
    }
}
