/*
 * Holds token state and plain data records. TokenResponse2 fills itself either from a JSON string
 * or from a TokenResponse3 object. It stores the token type, the access and refresh tokens, and an
 * expiry time computed from the current clock, and HasExpired later checks that stored expiry
 * against the clock again. VersionDetails, AttributeDefinition and FolderNode2 are property bags
 * with no behaviour of their own. FolderNode2 nests other FolderNode2 instances and FileMetadata4
 * items to form a folder tree, and VersionDetails keys its two attribute maps by
 * AttributeDefinition instances.
 */
#pragma warning disable CS1591
namespace App
{
internal sealed class TokenResponse2
{
    private string tokenType;

    private System.DateTime expiresAt;

    private System.Security.SecureString accessToken;

    private System.Security.SecureString refreshToken;

    public TokenResponse2()
    { }

    /// <summary>
    /// Parses the JSON into a string-keyed dictionary and reads each field with a key taken from
    /// StringTable2, so the JSON member names are resolved there and not spelled out here. The
    /// access token string passes through IntegrationBuilder.Create before AccessTokenWriter stores
    /// it into the SecureString field.
    /// </summary>
    internal void LoadFromJson(string json)
    {
        System.Collections.Generic.Dictionary<string, object> values = JsonHelper.
            Deserialize<System.Collections.Generic.Dictionary<string, object>>(
                json);
        TokenResponse2TokenTypeSetter.
            Invoke(this,
                HttpRequestExtensions.GetValueOrDefault<string>(values,
                    StringTable2.Get(136224)));
        AccessTokenWriter.
            Invoke(this,
                IntegrationBuilder.Create(
                    HttpRequestExtensions.GetValueOrDefault<string>(values,
                        StringTable2.Get(136172))));
        // The current time is copied into a local because DateTimeCalculator takes it by ref, and
        // a method's return value cannot be passed by ref. The lifetime read from the JSON has a
        // FeatureFlags value subtracted from it before the calculation, so the stored expiry is
        // offset from the raw lifetime.
        TokenResponse2 target = this;
        System.DateTime now = Clock.Invoke();
        ExpiryWriter.
            Invoke(target,
                DateTimeCalculator.
                    Invoke(ref now,
                        HttpRequestExtensions.GetValueOrDefault<int>(values,
                            StringTable2.Get(136256)) -
                            FeatureFlags.Get(69192)));
        // The refresh token is written only when DictionaryLookup reports its key. Otherwise
        // RefreshToken keeps whatever it already held, which is null on a new instance.
        if (DictionaryLookup.
            Resolve(values, StringTable2.Get(136197)))
        {
            RefreshTokenWriter.Invoke(this,
                IntegrationBuilder.Create(
                    HttpRequestExtensions.GetValueOrDefault<string>(values,
                        StringTable2.Get(136197))));
        }
    }

    /// <summary>
    /// Mirrors LoadFromJson field for field, but reads from a TokenResponse3 through its reader
    /// helpers and subtracts a different FeatureFlags value from the lifetime.
    /// </summary>
    internal void LoadFromResponse(TokenResponse3 response)
    {
        TokenResponse2TokenTypeSetter.
            Invoke(this,
                TokenResponseTypeReader.Resolve(response));
        AccessTokenWriter.
            Invoke(this,
                IntegrationBuilder.Create(
                    TokenResponse3AccessTokenReader.Resolve(response)));
        TokenResponse2 target = this;
        System.DateTime now = Clock.Invoke();
        ExpiryWriter.
            Invoke(target,
                DateTimeCalculator.
                    Invoke(ref now,
                        TokenResponse3ExpiresInReader.Resolve(response) -
                        FeatureFlags.Get(69196)));
        // Unlike LoadFromJson, the refresh token is skipped when StringNullOrEmptyChecker reports
        // it as empty, not when a key is absent. In that case any earlier RefreshToken stays in
        // place.
        if (!StringNullOrEmptyChecker.
            Invoke(TokenResponse3RefreshTokenReader.Resolve(
                response)))
        {
            RefreshTokenWriter.Invoke(this,
                IntegrationBuilder.Create(
                    TokenResponse3RefreshTokenReader.Resolve(response)));
        }
    }

    /// <summary>
    /// Relies on the expiry stored by one of the Load methods. On an instance that was never
    /// loaded, ExpiresAt is still default(DateTime) when it is passed to Probe114.
    /// </summary>
    public bool HasExpired()
    {
        return Probe114.Invoke(
            TokenResponse2ExpiresAtReader.Invoke(this),
            Clock.Invoke());
    }

    public string TokenType
    {
        get
        {
            return this.tokenType;
        }
        set
        {
            this.tokenType = value;
        }
    }

    public System.DateTime ExpiresAt
    {
        get
        {
            return this.expiresAt;
        }
        set
        {
            this.expiresAt = value;
        }
    }

    public System.Security.SecureString AccessToken
    {
        get
        {
            return this.accessToken;
        }
        set
        {
            this.accessToken = value;
        }
    }

    public System.Security.SecureString RefreshToken
    {
        get
        {
            return this.refreshToken;
        }
        set
        {
            this.refreshToken = value;
        }
    }
}

internal sealed class VersionDetails
{
    private FileMetadata2 forgeVersion;

    private string description;

    private string revision;

    /// <summary>
    /// AttributeDefinition overrides neither Equals nor GetHashCode, so both maps match keys by
    /// reference. Two separate definitions with the same Name and Type count as distinct keys, and
    /// a lookup needs the very instance that was used to insert.
    /// </summary>
    private System.Collections.Generic.Dictionary<AttributeDefinition, string> itemCustomAttributes;

    private System.Collections.Generic.Dictionary<AttributeDefinition, string> itemDefaultAttributes;

    public VersionDetails()
    { }

    public string Status { get; set; }

    public string PurposeOfIssue { get; set; }

    public FileMetadata2 ForgeVersion
    {
        get
        {
            return this.forgeVersion;
        }
        set
        {
            this.forgeVersion = value;
        }
    }

    public string Description
    {
        get
        {
            return this.description;
        }
        set
        {
            this.description = value;
        }
    }

    public string Revision
    {
        get
        {
            return this.revision;
        }
        set
        {
            this.revision = value;
        }
    }

    public System.Collections.Generic.Dictionary<AttributeDefinition, string> ItemCustomAttributes
    {
        get
        {
            return this.itemCustomAttributes;
        }
        set
        {
            this.itemCustomAttributes = value;
        }
    }

    public System.Collections.Generic.Dictionary<AttributeDefinition, string> ItemDefaultAttributes
    {
        get
        {
            return this.itemDefaultAttributes;
        }
        set
        {
            this.itemDefaultAttributes = value;
        }
    }
}

internal sealed class AttributeDefinition
{
    private string name;

    private string type;

    public AttributeDefinition()
    { }

    public string Name
    {
        get
        {
            return this.name;
        }
        set
        {
            this.name = value;
        }
    }

    public string Type
    {
        get
        {
            return this.type;
        }
        set
        {
            this.type = value;
        }
    }
}

internal sealed class FolderNode2
{
	private string projectId;

	private string id;

	private string name;

	/// <summary>
	/// Both child lists stay null until assigned, because the constructor creates neither of them.
	/// Code that walks the tree has to handle a null list as well as an empty one.
	/// </summary>
	private System.Collections.Generic.List<FileMetadata4> childItems;

	private System.Collections.Generic.List<FolderNode2> childFolders;

	public FolderNode2()
	{ }

	public string ProjectId
	{
		get
		{
			return this.projectId;
		}
		set
		{
			this.projectId = value;
		}
	}

	public string Id
	{
		get
		{
			return this.id;
		}
		set
		{
			this.id = value;
		}
	}

	public string Name
	{
		get
		{
			return this.name;
		}
		set
		{
			this.name = value;
		}
	}

	public System.Collections.Generic.List<FileMetadata4> ChildItems
	{
		get
		{
			return this.childItems;
		}
		set
		{
			this.childItems = value;
		}
	}

	public System.Collections.Generic.List<FolderNode2> ChildFolders
	{
		get
		{
			return this.childFolders;
		}
		set
		{
			this.childFolders = value;
		}
	}

	public Talnelia.Bim360.Forge.HelperClasses.GalleryFolderType FolderType { get; set; }

	public string Source { get; set; }

	public System.DateTime Timestamp { get; set; }
}
}
#pragma warning restore CS1591
