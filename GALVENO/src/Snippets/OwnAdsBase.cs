/*
 * Parses a KML ad description into flat banner elements, game IDs in display order, a selection
 * method and an override window. Order and method each fall back from a country key to a game key
 * to a generic key; subclasses read bannerList, orderList and method.
 */
using System;
using System.Collections.Generic;



using System.Linq;


namespace Snippets{
abstract class OwnAdsBase
{
	protected int method;

	//--------

	private bool ownAdsOverrideOtherAds;
	private DateTime overrideTime;
	
	//-----------
	
	protected List<AdElement> bannerList=new List<AdElement>();	//NOTA: igual que el C++ y las primeras versione sela lista de banners está desordenada.
	
	
	protected List<int> orderList=new List<int>();
	
	
	public OwnAdsBase()
	{

	}
	
	/// <summary>
	/// Creates one AdElement per file child, all sharing the banner's id (-1 if absent) and both
	/// links.
	/// </summary>
	public void loadElement(KMLTree tree)
	{
		int gameID=tree.getInt("id",-1);
		string link=tree.getString("link",string.Empty);
		string wLink=tree.getString("wLink",string.Empty);



		List<KMLTree> filenames=tree.findAll("file");
		foreach(KMLTree child in filenames)
		{
			AdElement elem=new AdElement();
			elem.gameID=gameID;
			elem.gameLink1=link;
			elem.gameLink2=wLink;
			elem.mediaFile=child.getValue();

			bannerList.Add(elem);
		}

	}
	
	/// <summary>
	/// With country null and game 12, order keys tried are "ownAdOrder_", "ownAdOrder_12", then
	/// "ownAdOrder".
	/// </summary>
	public bool reloadOwnAdInformation(int currentGameID,string country, byte[] data)
	{
		if(data==null) return false;
		
		if(country==null) country=string.Empty;
		
		KMLTree tree=KMLTree.createKMLTree(data);
		if(tree==null) return false;



		List<KMLTree> banners=tree.findAll("banner");
		foreach(KMLTree child in banners)
		{
			loadElement(child);
		}





		string s=tree.getString("ownAdOrder_"+country,string.Empty);
		if(s==null || s.Length==0)		
			s=tree.getString(string.Format("ownAdOrder_{0}",currentGameID),string.Empty);
		if(s==null || s.Length==0)		
			s=tree.getString("ownAdOrder",string.Empty);
		orderList=parseOrderList(s);


		method=tree.getInt("ownAdMethod_"+country,-1);
		if(method==-1)
			method=tree.getInt(string.Format("ownAdMethod_{0}",currentGameID),-1);
		if(method==-1)
			method=tree.getInt("ownAdMethod",-1);


		ownAdsOverrideOtherAds=tree.getBool("override",false);
		parseOverrideUntil(tree.getString("overrideUntil",null));

		return true;
	}
	
	/// <summary>
	/// Adding 23:59:59 keeps the override through the given day; a missing or unparsable date
	/// leaves DateTime(0), so mustOverrideOtherAds stays false.
	/// </summary>
	private void parseOverrideUntil(string str)
	{
		overrideTime=new DateTime(0);
		if(str==null) return;
		try
		{
			DateTime d=DateTime.Parse(str);

			
			//Adding fin de jornada
			TimeSpan timespan=new TimeSpan(23,59,59);
			DateTime final=d.Add(timespan);

			overrideTime=final;
		}
		catch{}		
	}

   


	public bool mustOverrideOtherAds()
	{
		if(this.ownAdsOverrideOtherAds==true && DateTime.Now<=overrideTime)
			return true;
		return false;
	}

    
	/// <summary>
	/// Skips empty entries and drops g.gameID: "3,,5,12" with g.gameID 12 gives [3, 5].
	/// </summary>
	private List<int> parseOrderList(string orderString)
	{
		string[] delimiterStrings  ={","};

		List<int> lst=new List<int>();



		string[] games=orderString.Split(delimiterStrings,StringSplitOptions.None);
		//Having this list, we remove the current game

		int i;
		for(i=0;i<games.Count();i++)
		{
			if(games[i].Length==0)
				continue;
			int n=cpp.atoi(games[i]);
			if(n==g.gameID) continue;
			lst.Add(n);

		}
		
		return lst;
	}
	
	
	/// <summary>
	/// Only stores the string; reloadOwnAdInformation parses it.
	/// </summary>
	public void setConfigurationString(string str)
	{
        g.cfg.ownAdsCfg.ownAdsString = str;

        g.cfg.ownAdsCfg.currentOwnAd=0;
			
		
	}
}
	
}
