/*
 * Downloads queued URLs one at a time through NetSend.downloadUrl and saves each successful result
 * as a local file. addToQueue starts the chain only while nothing is downloading; each completion
 * callback then takes the next URL or clears the flag. The queue, the flag and currentDownload are
 * static and shared by all callers, and queue changes and the flag are handled under a lock on
 * urlList.
 */
using System;
using System.Timers;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Snippets;
using System.Security.Cryptography;



class NetDownloadFile {
	static List<string> urlList = new List<string>();
	static bool downloading = false;
	/// <summary>
	/// Holds the URL as it was queued, not the absolute one, and the callback names the saved file
	/// from it.
	/// </summary>
	static string currentDownload;
	
	public static void addToQueue(string url) {
		lock (urlList) {
			urlList.Add(url);
			if (!downloading) {
				startDownload();
			}
		}
	}

	static void startDownload() {
		if (urlList.Count <= 0) {
			return;
		}
		downloading = true;
		downloadNextFile();
	}

	static void downloadNextFile() {
		string url = urlList[0];
		urlList.RemoveAt(0);

		downloadFile(url);
	}

	static void downloadFile(string url) {
		currentDownload = url;
		string absUrl;
		if (url.StartsWith("http://")) {
			absUrl = url;
		} else {
			absUrl = "http://online.games.example/" + url;
		}
		KDebug.Log("Started to download file " + url);
		NetSend.downloadUrl(absUrl, fileDownloaded);
	}

	static void fileDownloaded(byte[] data, bool success) {
		KDebug.Log("download file (WRITE) callback " + success + " " + currentDownload);
		if (success) {
			writeDownloadedFile(data, currentDownload);
		}
		lock (urlList) {
			if (urlList.Count == 0) {
				downloading = false;
			} else {
				downloadNextFile();
			}
		}
	}

	static void writeDownloadedFile(byte[] data, string fileName) {
		if (data == null) {
			return;
		}
		// The saved name is the text after the last slash, cut at any '?'. For example,
		// "ads/promo.png?v=2" is saved as "promo.png", and a name with no slash writes nothing.
		int lastSlash = fileName.LastIndexOf('/');
		if (lastSlash != -1) {
			string purename = fileName.Substring(lastSlash + 1);
			int interr = purename.IndexOf('?');
			if (interr != -1) {
				purename = purename.Substring(0, interr);
			}
			FileIO.writeLocalFile(purename, new MemoryStream(data));
		} else {
			//esto es simplemente imposible
		}
	}

	

}
