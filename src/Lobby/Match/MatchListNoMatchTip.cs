/*
 * Hides the parent MatchLobbyPanel's reload-tip label when this tip starts.
 */
using Config.Match;
using UnityEngine;

namespace Lobby.Match
{
	public class MatchListNoMatchTip : MonoBehaviour
	{
		UILabel ReloadTip ;
		void Start() {
			if(ReloadTip == null) {
				MatchLobbyPanel panel = GetComponentInParent<MatchLobbyPanel>() ;
				ReloadTip = panel.ReloadTipLabel ;
			}
			ReloadTip.alpha = 0 ;
		}
	}
}
