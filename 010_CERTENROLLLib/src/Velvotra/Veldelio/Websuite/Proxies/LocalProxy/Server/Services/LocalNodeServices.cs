/*
 * Holds plain state objects for the local proxy server. These cover one listening port with its
 * client, thread and proxies, an output connection, an FTP output and control pair, and the bundle
 * passed with each HTTP request.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;


namespace Velvotra.Veldelio.Websuite.Proxies.LocalProxy.Server.Services
{
	[Serializable]
	public class LocalOutputDetail
	{
		public TcpClient TcpClient { get; set; }
		public int Port { get; set; }			
	}

	[Serializable]
	public class TcpListenerDetail
	{		
		public bool Closed { get; set; }
		public TcpListener TcpListener { get; set; }		
		public TcpClient TcpClient { get; set; }		
		public int Port { get; set; }
		public bool WithDeletion { get; set; }
		public List<Commons.Entities.Proxy> UsedProxies { get; set; }
		public Commons.Entities.Output Output { get; set; }
		public Thread ExecutionThread { get; set; }

		/// <summary>
		/// UsedProxies starts as an empty list, so callers can add to it without a null check. The
		/// public setter can still replace it.
		/// </summary>
		public TcpListenerDetail()
		{
			UsedProxies = new List<Commons.Entities.Proxy>();
		}
	}

	public class FtpData
	{
		public Commons.Entities.Output Output;
		public Commons.Entities.Control Control;
	}

	/// <summary>
	/// This class has no access modifier, so it is internal and usable only within this assembly.
	/// </summary>
	class RequestData
	{
		public HttpWebRequest WebRequest;
		public HttpListenerContext Context;
		public HttpListener Listener;
		public TcpListenerDetail Detail;

		/// <summary>
		/// The constructor stores all four references exactly as given, with no null checks.
		/// </summary>
		public RequestData(HttpWebRequest request, HttpListenerContext context, HttpListener listener, TcpListenerDetail detail)
		{
			WebRequest = request;
			Context = context;
			Listener = listener;
			Detail = detail;
		}
	
	}
}
