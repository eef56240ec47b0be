using System;
using System.Linq;
using System.IO;
using System.Net;
using System.Text;
using System.Net.NetworkInformation;

namespace Logging
{
	/// <summary>
	/// Get data from web
	/// </summary>
	public class DownloadClient : WebClient
	{
		private string userAgent;
		
		/// <summary>
		/// Last Web error
		/// </summary>
		public string LastError;

		public int Timeout = 5000;

		/// <summary>
		/// Web request with timeout, user agent and redirects
		/// </summary>
		/// <param name="p"></param>
		/// <returns></returns>
		protected override WebRequest GetWebRequest(Uri p)
		{
			try
			{

				System.Net.ServicePointManager.SecurityProtocol = (System.Net.SecurityProtocolType)GetSecurityProtocol();

				HttpWebRequest q = (HttpWebRequest)base.GetWebRequest(p);
				q.Timeout = Timeout;
				q.UserAgent = userAgent;
				q.AllowAutoRedirect = true;
				return q;
			}
			catch
			{
				//use existing WebRequest "as is"
				return base.GetWebRequest(p);
			}
		}
		/// <summary>
		/// Get data from web
		/// </summary>
		/// <param name="p"></param>
		/// <param name="url"></param>
		/// <param name="agent"></param>
		/// <returns></returns>
		public bool TryDownloadString(out string p, string url, string agent)
		{
			//Initialize out parameter
			p = "";

			//user agent & preventing Exception
			userAgent = agent;

			try
			{
				p = DownloadString(url);
			}
			catch (Exception ex)
			{
				LastError = ex.ToString();
				return false;
			}
			return p != "";
		}

		/// <summary>
		/// Download url to a given location ; returns true/false on success/error.
		/// </summary>
		/// <param name="p"></param>
		/// <param name="url"></param>
		/// <param name="agent"></param>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public bool TryDownloadFile(string p, string url, string agent, out string fileName)
		{
			fileName = null;

			//user agent & preventing Exception
			userAgent = agent;

			try
			{
				Uri uri = new Uri(url);
				string urlFileName = PathHelper.GetFileName(uri.LocalPath);
				if (StringExtensions.IsNullOrEmptyString(urlFileName))
					urlFileName = "file.html";

				string filename = PathHelper.CombinePath(p, urlFileName);

				DownloadFile(url, filename);
				fileName = filename;
			}
			catch (Exception ex)
			{
				LastError = ex.ToString();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Download url to a given output folder ; returns true/false on success/error.
		/// </summary>
		/// <param name="p"></param>
		/// <param name="url"></param>
		/// <param name="agent"></param>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public bool TryDownloadToFolder(string p, string url, string agent, out string fileName)
		{
			fileName = null;

			p = PathHelper.CombinePath(p, ToSafeFileName(url));

			if (!FileHelpers.CreateFolder(p))
			{
				LastError = "Can't create output folder \"" + p + "\"";
				return false;
			}

			return TryDownloadFile(p, url, agent, out fileName);
		}

		/// <summary>
		/// Security protocols by Windows release
		/// </summary>
		/// <returns></returns>
		private int GetSecurityProtocol()
		{
			int result = 192; //Tls

			if (WindowsVersion.Release < WindowsVersion.WindowsRelease.Windows7)
				return result;

			switch (WindowsVersion.Release)
			{
				case WindowsVersion.WindowsRelease.Windows7:
				case WindowsVersion.WindowsRelease.Windows8:
				case WindowsVersion.WindowsRelease.Windows81:
				case WindowsVersion.WindowsRelease.Windows2012R2:
					break;

				default:
					result |= 3840; //Tls11|Tls12
					break;
			}

			return result; //security protocol by environment
		}

		/// <summary>
		/// to be used to created local file name from an URL
		/// </summary>
		/// <param name="p"></param>
		/// <returns></returns>
		internal static string ToSafeFileName(string p)
		{
			p = StringExtensions.TrimPrefix(StringExtensions.TrimPrefix(p, "http://", true, StringComparison.OrdinalIgnoreCase), "https://", true, StringComparison.OrdinalIgnoreCase);
			char[] invalidChars = Path.GetInvalidFileNameChars();
			StringBuilder q = new StringBuilder(p.Length * 2);
			foreach (char i in p)
			{
				if (i == '/')
					q.Append('\\');
				else
					if (invalidChars.Contains(i))
						q.Append(String.Format("%{0:X}", (ushort)i));
					else
						q.Append(i);
			}
			return q.ToString();
		}

	}
}
