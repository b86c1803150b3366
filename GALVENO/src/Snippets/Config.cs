namespace Snippets
{
	///<summary>
	///Saved by g.saveCfg: ad ids and flags from the hello, and the own-ads state
	///</summary>
	public class Config
	{
		public string admobInter;
		public string admobBanner;
		public bool petar=false;
		public bool daltarix=false;
		public OwnAdsConfig ownAdsCfg=new OwnAdsConfig();
	}
}
