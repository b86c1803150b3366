/*
 * Keeps the tools' settings and services in static fields and builds them in
 * DorrarenToolsInitialize. It sets up files first, then reads cfg from config.kml, then creates
 * own ads and the tracker, and finally sends the hello request on the thread pool. saveCfg writes
 * cfg back to the same file under the property "cfg".
 */
using UnityEngine;

namespace Snippets
{
	///<summary>
	///Shared state of the game's tools: config, own ads, tracker and the ids set by FirstRunScript
	///</summary>
	internal static class g
	{
		const string cfgFile="config.kml";

		public static Config cfg=new Config();
		public static OwnAds ownAds;
		public static Tracker tracker;

		public static int gameID=-1;
		public static string bundleID;
		public static string appVersion;
		public static string webProjectName;
		public static int gameWebVersion=-1;
		public static string GoogleTrackerAppID;
		public static string tracker_androidKey;
		public static string tracker_winKey;
		public static bool ownAdsHavePriority;

		public static void saveCfg()
		{
			KMLWriter wr=new KMLWriter();
			wr.writeSerializedProperty("cfg",cfg);
			FileIO.writeLocalFile(cfgFile,wr.getMemoryStream());
		}

		public static void DorrarenToolsInitialize()
		{
			FileIO.initialize();
			bundleID=Application.identifier;
			appVersion=Application.version;

			KMLTree tree=KMLTree.createKMLTree(FileIO.readLocalFile(cfgFile));
			// An unparsable file gives a null tree and a missing one gives an empty tree, and both
			// cases end in a new Config.
			cfg=(tree==null)?null:tree.getSerializedProperty<Config>("cfg");
			if(cfg==null)
				cfg=new Config();

			ownAds=new OwnAds(gameID);
			ownAds.reloadOwnAdInformation();
			tracker=new Tracker(B64.dec(tracker_androidKey),GoogleTrackerAppID);
			ThreadTools.runInThreadPool(NetSend.sendAndProcessHello);
		}
	}
}
