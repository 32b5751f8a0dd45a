/*
 * Polls internet reachability from Update. When the cooldown runs out, a background thread tries
 * to open the check URL and records success, or a WebException, as the connected flag. The worker
 * then sets the next cooldown, so checks repeat about every 120 seconds while connected and every
 * 45 while offline.
 */
using UnityEngine;
using System.Net;
using System.IO;
using System.Threading;

public class NetworkChecker : Singleton<NetworkChecker> {
	[SerializeField]
	private string m_checkUrl = "http://www.google.com";

	private volatile bool m_isConnectedToInternet = false;
	private volatile float m_cooldownTime = 0;
	private readonly object m_cooldownLock = new object();

	public bool p_isConnectedToInternet { get { return m_isConnectedToInternet; } }

	// Update is called once per frame
	void Update () {
		lock (m_cooldownLock) { m_cooldownTime -= Time.unscaledDeltaTime; }

		if(m_cooldownTime < 0) {
			Debug.Log("Internet request, prev status: " + p_isConnectedToInternet);
			// The huge cooldown blocks new checks while the worker runs; the worker overwrites it
			// when it finishes.
			m_cooldownTime = 9999999f;
			DetermineNetworkReachability();
		}
	}

	/// <summary>
	/// Runs on a background thread; results cross threads through the volatile fields, the cooldown under m_cooldownLock.
	/// </summary>
	private void NetworkReachabilityWorker() {
		WebClient client = null;
		Stream stream = null;

		try {
			client = new System.Net.WebClient();
			stream = client.OpenRead(m_checkUrl);
            
			m_isConnectedToInternet = true;
		}
		catch(System.Net.WebException) {
			m_isConnectedToInternet = false;
		}
		finally {
			if(client != null) {
				client.Dispose();
			}

			if(stream != null) {
				stream.Dispose();
			}

			lock (m_cooldownLock) { m_cooldownTime = m_isConnectedToInternet ? 120 : 45; }
		}
	}

	private void DetermineNetworkReachability() {
		Thread thread = new Thread(new ThreadStart(NetworkReachabilityWorker));
		thread.Start();
	}
}
