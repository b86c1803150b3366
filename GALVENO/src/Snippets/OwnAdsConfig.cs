/*
 * Holds the ad configuration string, rotation cursor and clicked game IDs.
 */
using System.Collections.Generic;

namespace Snippets
{
	public class OwnAdsConfig
	{
        public string ownAdsString = string.Empty;
		public int currentOwnAd=0;
		public List<int> clickedGames=new List<int>();
		public OwnAdsConfig()
		{
		}
	}
}
