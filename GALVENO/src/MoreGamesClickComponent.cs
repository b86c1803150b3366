/*
 * Button handler that calls Snippets.Tools.ourGames with an empty string.
 */
using UnityEngine;

public class MoreGamesClickComponent : MonoBehaviour 
{
    public void OnMoreGamesClick()
    {
        Snippets.Tools.ourGames(string.Empty);
    }
}
