/*
 * Hands out a ChunkedUploader and a PageCatalog, each created on first request around the single
 * client given to the constructor, then reused.
 */
using System.Windows.Forms;
using System.Net.Mail;
using System.Xml.Serialization;
using HtmlAgilityPack;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Web.Script.Serialization;

namespace App
{
	internal sealed class ServiceProvider
	{
		/// <summary>
		/// Passed to both services; stored without a null check.
		/// </summary>
		private readonly ProjectSightClient _client;

		private ChunkedUploader _first;

		private PageCatalog _second;

		public ServiceProvider(ProjectSightClient client)
		{
			_client = client;
		}

		public ChunkedUploader First
		{
			get
			{
				// Null until the first read, after which every caller gets the same cached
				// uploader.
				ChunkedUploader uploader = _first;
				if (uploader == null)
				{
					uploader = (_first = new ChunkedUploader(_client));
				}
				return uploader;
			}
		}

		public PageCatalog Second
		{
			get
			{
				// Same create-once caching as First.
				PageCatalog catalog = _second;
				if (catalog == null)
				{
					catalog = (_second = new PageCatalog(_client));
				}
				return catalog;
			}
		}
	}
}
