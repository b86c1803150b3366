/*
 * Sends a hello request for the running game and applies the server's reply to the shared config.
 * The request body is a KML property list that is encrypted to base64, URL-escaped and placed in
 * the query string of a URL built from the decoded template. The reply is downloaded
 * asynchronously, XORed with a repeating key and parsed as KML. It is then handed to the UI
 * thread, where processHello stores the ad IDs and own-ad settings and saves the config.
 */
using System;
using System.Timers;
using System.IO;
using UnityEngine;
using System.Net;
using Snippets;
using System.Security.Cryptography;



namespace Snippets {
	public static class NetSend {
		static Encryption encrypt = new Encryption();

		//en base64
		static string baseUrl = "aHR0cDovL29ubGluZS5ydS16ZXJvLmNvbS91bml0eS97MH0vezF9L3Z7Mn0vaGVsbG8ucGhw";


		
		public static void sendAndProcessHello() {
			KDebug.Log("xxHello sent");
			string url = getHelloUrl();
			downloadUrl(url, helloDownloaded);
		}

        static void helloDownloaded(byte[] data, bool success) {
			if (!success) {
				return;
			}
			//data es lo que leemos, tal cual
			unxor(data);
			KDebug.Log("Recv Hello");
			KMLTree tree = KMLTree.createKMLTree(data);
			// The download callback can run off the main thread, so the config changes are moved
			// to the UI thread.
			ThreadTools.runInUIThread(() => processHello(tree));
		}


		public delegate void DownloadResult(byte[] data, bool success);

		/// <summary>
		/// Reads the response in 2048-byte chunks, stopping at end of stream or after 10000 reads.
		/// The callback runs in the request's completion callback, which need not be the main
		/// thread.
		/// </summary>
		public static void downloadUrl(string url, DownloadResult callback) {
			byte[] buffer = new byte[2048];
			var request = (HttpWebRequest)WebRequest.Create(url);
			request.Method = "GET";
			KDebug.Log("crap 0 " + url);
			request.BeginGetResponse(ar => {
				byte[] data = null;
				try {
					var response = request.EndGetResponse(ar);
					using (var stream = response.GetResponseStream()) {
						using (var binReader = new BinaryReader(stream)) {
							MemoryStream memoryStream = new MemoryStream();
							int read;
							for (int times = 0; times < 10000; times++) {
								read = binReader.Read(buffer, 0, buffer.Length);
								if (read <= 0) {
									break;
								}
								memoryStream.Write(buffer, 0, read);
							}
							KDebug.Log("crap 3");
							data = memoryStream.ToArray();
							callback(data, true);
						}
					}
				} catch (Exception ex) {
					// A failure in the success callback itself is only logged
					if (data == null) callback(null, false);
					KDebug.Log("errNetSend " + ex.Message);
				}
			}, null);
		}

		/// <summary>
		/// XORs in place with a repeating key: byte i uses refBytes[i % refBytes.Length], so with a
		/// 3-byte key, byte 4 uses key byte 1. Applying it twice gives back the input.
		/// </summary>
		static void unxor(byte[] data) {
			int i;
			string reference = B64.dec("XOR_KEY_BASE64_PLACEHOLDER" + Tools.getEquals(2), false);

			byte[] refBytes = cpp.stringToBytes(reference);
			for (i = 0; i < data.Length; i++) {
				data[i] = (byte)(data[i] ^ refBytes[i % refBytes.Length]);
			}
		}

		static string getHelloUrl() {
			string url;
			MemoryStream ms = buildHelloKML();

			string keyStr = B64.dec("ENCRYPTION_KEY_BASE64_PLACEHOLDER" + Tools.getEquals(2), false);



			string data64 = encrypt.encryptToBase64(ms.ToArray(), keyStr);
			//data está base64 y puede tener estos caracteres mandangas. Los convertimos a la víctima
			data64 = data64.Replace("+", "%2b").Replace("=", "%3d").Replace("/", "%2f");

			string urlFormat = B64.dec(baseUrl, false);

			string platformStr = "and";

			// The decoded template is filled with the project name, the platform ("and") and the
			// web version as its three format arguments.
			url = string.Format(urlFormat, g.webProjectName, platformStr, g.gameWebVersion);
			url += string.Format("?data={0}", data64);

			return url;
		}

		static MemoryStream buildHelloKML() {
			KMLWriter wr = new KMLWriter(new MemoryStream());
			wr.writeProperty("action", "HELLO");
			wr.writeProperty("gameID", g.gameID);
			wr.writeProperty("prName", g.bundleID);
			wr.writeProperty("version", g.appVersion);

			return wr.getMemoryStream();
		}


		/// <summary>
		/// Missing keys give null or false, so an absent gb or gi entry clears the stored ID
		/// instead of keeping the old one. FirstRunScript then falls back to the inspector
		/// interstitial ID.
		/// </summary>
		static void processHello(KMLTree tree) {
			KDebug.Log("Process Hello");

			string ownAdsString = tree.getString("oai", null); //own ad
			g.cfg.admobBanner = tree.getString("gb", null); //banner
			g.cfg.admobInter = tree.getString("gi", null); //interstitial
			g.cfg.petar = tree.getBool("petar", false);

			g.ownAds.setConfigurationString(ownAdsString);
			g.ownAds.reloadOwnAdInformation(g.gameID);
			g.saveCfg();
		}


	}
}
