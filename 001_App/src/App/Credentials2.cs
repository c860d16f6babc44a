/*
 * Holds temporary credentials with an expiry time, which AwsSigV4Signer reads when it is
 * constructed. SignatureScope supplies the region part of the signing scope.
 */
namespace App
{
	#region using

	using System;

	#endregion
	internal sealed class Credentials2
	{
		private string _accessKeyId;
		private string _secretAccessKey;
		private string _sessionToken;
		private DateTime _expiration;
		private string _signatureScope;
		public Credentials2()
		{
		}

		public string AccessKeyId
		{
			get => this._accessKeyId;
			set => this._accessKeyId = value;
		}

		public string SecretAccessKey
		{
			get => this._secretAccessKey;
			set => this._secretAccessKey = value;
		}

		public string SessionToken
		{
			get => this._sessionToken;
			set => this._sessionToken = value;
		}

		public DateTime Expiration
		{
			get => this._expiration;
			set => this._expiration = value;
		}
		public string SignatureScope
		{
			get => this._signatureScope;
			set => this._signatureScope = value;
		}

		/// <summary>
		/// Returns true only while Expiration is later than the local DateTime.Now; an equal time
		/// counts as expired.
		/// </summary>
		public bool IsValid() => this.Expiration > DateTime.Now;
	}
}
