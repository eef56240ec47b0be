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
		/// <param name="address"></param>
		/// <returns></returns>
		protected override WebRequest GetWebRequest(Uri address)
		{
			try
			{

				System.Net.ServicePointManager.SecurityProtocol = (System.Net.SecurityProtocolType)GetSecurityProtocol();

				HttpWebRequest request = (HttpWebRequest)base.GetWebRequest(address);
				request.Timeout = Timeout;
				request.UserAgent = userAgent;
				request.AllowAutoRedirect = true;
				return request;
			}
			catch
			{
				//use existing WebRequest "as is"
				return base.GetWebRequest(address);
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
		/// <param name="folder"></param>
		/// <param name="url"></param>
		/// <param name="agent"></param>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public bool TryDownloadFile(string folder, string url, string agent, out string fileName)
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

				string filename = PathHelper.CombinePath(folder, urlFileName);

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
		/// <param name="folder"></param>
		/// <param name="url"></param>
		/// <param name="agent"></param>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public bool TryDownloadToFolder(string folder, string url, string agent, out string fileName)
		{
			fileName = null;

			folder = PathHelper.CombinePath(folder, ToSafeFileName(url));

			if (!FileHelpers.CreateFolder(folder))
			{
				LastError = "Can't create output folder \"" + folder + "\"";
				return false;
			}

			return TryDownloadFile(folder, url, agent, out fileName);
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
		/// <param name="url"></param>
		/// <returns></returns>
		internal static string ToSafeFileName(string url)
		{
			url = StringExtensions.TrimPrefix(StringExtensions.TrimPrefix(url, "http://", true, StringComparison.OrdinalIgnoreCase), "https://", true, StringComparison.OrdinalIgnoreCase);
			char[] invalidChars = Path.GetInvalidFileNameChars();
			StringBuilder builder = new StringBuilder(url.Length * 2);
			foreach (char i in url)
			{
				if (i == '/')
					builder.Append('\\');
				else
					if (invalidChars.Contains(i))
						builder.Append(String.Format("%{0:X}", (ushort)i));
					else
						builder.Append(i);
			}
			return builder.ToString();
		}

	}
}
