using System;

namespace Snippets
{
	///<summary>
	///Sends hits to Google Analytics (measurement protocol) with NetSend.downloadUrl
	///</summary>
	public class Tracker
	{
		public const double keepAliveSeconds=60;

		string trackerId;
		string appName;
		string clientId=Guid.NewGuid().ToString();

		///<summary>
		///Time of the last hit sent; MinValue until the first one
		///</summary>
		public DateTime lastHit=DateTime.MinValue;

		public Tracker(string _trackerId,string _appName)
		{
			trackerId=_trackerId;
			appName=_appName;
		}

		public void trackEvent(string category,string action,string label)
		{
			send("t=event&ec="+esc(category)+"&ea="+esc(action)+"&el="+esc(label));
		}

		public bool requiresKeepAlive()
		{
			return (DateTime.Now-lastHit).TotalSeconds>=keepAliveSeconds;
		}

		public void keepAlive(string sceneName)
		{
			send("t=screenview&cd="+esc(sceneName));
		}

		void send(string hit)
		{
			lastHit=DateTime.Now;
			string url=string.Format("http://www.google-analytics.com/collect?v=1&tid={0}&an={1}&cid={2}&{3}",esc(trackerId),esc(appName),clientId,hit);
			NetSend.downloadUrl(url,(data,success) => {});
		}

		static string esc(string s)
		{
			return Uri.EscapeDataString(s??string.Empty);
		}
	}
}
