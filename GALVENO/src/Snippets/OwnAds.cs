/*
 * Chooses which in-house banner to show from the banners and order that OwnAdsBase parses, keeping
 * the ad string, rotation cursor and clicked games in the OwnAdsConfig from cfg.
 * reloadOwnAdInformation rebuilds the data and queues missing images; getBannerAd then picks by
 * method, loads the image and records the current ad.
 */
using System;
using System.Collections.Generic;

namespace Snippets
{
class OwnAds : OwnAdsBase
{
	public const int ownAdsVersion=4;

	private int gameID;
	private int currentEndingOwnAd;
	private AdElement currentAd;

	public OwnAds(int _gameID)
	{
		gameID=_gameID;
	}

	private OwnAdsConfig cfg
	{
		get
		{
			return g.cfg.ownAdsCfg;
		}
	}

	public int getCurrentStringChecksum()
	{
		// Line breaks are removed so the checksum ignores CR/LF style.
		string str=cfg.ownAdsString.Replace("\r",string.Empty).Replace("\n",string.Empty);
		int checksum=Tools.checksum24bits(str);
		return checksum;
	}

	public bool hasDataLoaded()
	{
		if(bannerList==null) return false;
		if(bannerList.Count<=0) return false;
		return true;
	}

	/// <summary>
	/// -1 means use g.gameID. The list is cleared here because the base parse appends without
	/// clearing.
	/// </summary>
	public bool reloadOwnAdInformation(int currentGameID=-1)
	{
		if(currentGameID==-1)
			currentGameID=g.gameID;

		bannerList.Clear();
		try
		{
			KDebug.Log("d!");
			if(cfg.ownAdsString==null) return false;

			byte[] data=cpp.stringToBytes(cfg.ownAdsString);
			KDebug.Log("d2");
			bool ok=reloadOwnAdInformation(currentGameID,null,data);
			if(!ok) return false;

			KDebug.Log("d3");
			foreach(AdElement elem in bannerList)
			{
				processMedia(elem);
			}

			// Method 2 restarts the ordered rotation after each reload.
			if(method==2)
				cfg.currentOwnAd=0;

			return true;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// Downloads only for other games listed in orderList whose image is not yet available.
	/// </summary>
	private void processMedia(AdElement element)
	{
		if(element.gameID==gameID) return;

		bool available=element.isTextureFileAvailable();
		if(!available && orderList.Contains(element.gameID))
			downloadMedia(element);
	}

	private bool downloadMedia(AdElement element)
	{
		string url;
		// http addresses are used as given; "a.png" becomes "/ads/img/a.png".
		if(element.mediaFile.StartsWith("http"))
			url=element.mediaFile;
		else
			url=string.Format("/ads/img/{0}",element.mediaFile);

		NetDownloadFile.addToQueue(url);
		return true;
	}

	private List<AdElement> getBannerListByID(int gameID)
	{
		List<AdElement> lst=new List<AdElement>();
		for(int i=0;i<bannerList.Count;i++)
		{
			if(bannerList[i].gameID==gameID)
				lst.Add(bannerList[i]);
		}
		return lst;
	}

	public AdElement getBannerAdByID(int gameID)
	{
		List<AdElement> lst=getBannerListByID(gameID);
		int count=lst.Count;
		if(count==0) return null;

		int n=cpp.randBetween(0,count);
		return lst[n];
	}

	/// <summary>
	/// Walks orderList once from a random start, wrapping around, and returns the first unclicked
	/// game with an available banner image; three entries from start 1 visit positions 1, 2, 0.
	/// </summary>
	private AdElement getRandomBannerAd()
	{
		int start=cpp.randBetween(0,orderList.Count);
		for(int i=0;i<orderList.Count;i++)
		{
			int pos=(i+start)%orderList.Count;
			if(pos<0 || pos>=orderList.Count) continue;

			int id=orderList[pos];
			if(cfg.clickedGames.Contains(id)) continue;

			AdElement elem=getBannerAdByID(id);
			if(elem==null) continue;
			if(!elem.isTextureFileAvailable()) continue;

			return elem;
		}
		return null;
	}

	/// <summary>
	/// The cursor lives in cfg, so rotation continues across calls; it advances on every attempt
	/// and wraps at Count. Example: Count 3 and cursor 2 check position 2 and leave the cursor at
	/// 0.
	/// </summary>
	private AdElement getBannerInOrder()
	{
		if(orderList.Count==0) return null;

		for(int i=0;i<orderList.Count;i++)
		{
			int pos=cfg.currentOwnAd%orderList.Count;
			cfg.currentOwnAd++;
			if(cfg.currentOwnAd>=orderList.Count)
				cfg.currentOwnAd=0;

			if(pos<0 || pos>=orderList.Count) continue;

			int id=orderList[pos];
			if(cfg.clickedGames.Contains(id)) continue;

			AdElement elem=getBannerAdByID(id);
			if(elem==null) continue;
			if(!elem.isTextureFileAvailable()) continue;

			return elem;
		}
		return null;
	}

	private AdElement getBannerOrderForcedClick(bool isExitAd)
	{
		if(!isExitAd)
			return getBannerInOrder();

		//Exit ads keep their own position in the order list
		int savedOwnAd=cfg.currentOwnAd;
		cfg.currentOwnAd=currentEndingOwnAd;
		AdElement elem=getBannerInOrder();
		currentEndingOwnAd=cfg.currentOwnAd;
		cfg.currentOwnAd=savedOwnAd;
		return elem;
	}

	/// <summary>
	/// Resetting the cursor makes this return the first eligible game every time.
	/// </summary>
	private AdElement getBannerUltraForcedMode()
	{
		cfg.currentOwnAd=0;
		return getBannerInOrder();
	}

	public AdElement getCurrentAd()
	{
		return currentAd;
	}

	public AdElement getBannerAd(bool isExitAd=false)
	{
		AdElement elem=_getBannerAd(isExitAd);
		currentAd=elem;
		return elem;
	}

	private AdElement _getBannerAd(bool isExitAd)
	{
		if(bannerList.Count==0) return null;
		if(orderList.Count==0) return null;

		AdElement elem;
		// 0 is random, 1 ordered, 3 restarts each time; any other value, including -1 when unset,
		// uses forced-click order.
		switch(method)
		{
		case 0:
			elem=getRandomBannerAd();
			break;
		case 1:
			elem=getBannerInOrder();
			break;
		case 3:
			elem=getBannerUltraForcedMode();
			break;
		default:
			elem=getBannerOrderForcedClick(isExitAd);
			break;
		}

		if(elem!=null)
			elem.loadImage();
		return elem;
	}

	public void addToClickedList(AdElement elem)
	{
		int id=elem.gameID;
		if(!cfg.clickedGames.Contains(id))
			cfg.clickedGames.Add(id);
	}

	public bool isGameClicked(int gameID)
	{
		if(cfg.clickedGames.Contains(gameID))
			return true;
		return false;
	}

	public bool hasUnclickedBanners()
	{
		if(cfg.clickedGames.Count<orderList.Count)
			return true;
		return false;
	}
}
}
