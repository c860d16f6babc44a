/*
 * Holds an authenticated session's token type, expiry and access and refresh tokens, filled either
 * from a raw JSON token response or from an already-built TokenRecord. Both fill methods read the
 * same four values and pass each token through IntegrationBuilder.Protect before storing it
 * through the matching setter. They derive the expiry with DateTimeCalculator from the current
 * Clock time and the token lifetime less a FeatureFlags value. IsExpired later checks that stored
 * expiry against a fresh Clock reading.
 */
using System;
using System.Security;
namespace App {
internal sealed class AuthSession {
internal string tokenType;
internal DateTime expiresAt;
internal SecureString accessToken;
internal SecureString refreshToken;
public AuthSession() {}
internal void ApplyTokenJson(string json) {
// The JSON is expected to use the snake_case names mapped on TokenResponse5.
TokenResponse5 response = Newtonsoft.Json.JsonConvert.DeserializeObject<TokenResponse5>(json);
SessionTokenTypeSetter.Invoke(this, TokenResponse5TokenTypeReader.Read(response));
AuthSessionAccessTokenSetter.Invoke(this, IntegrationBuilder.Protect(TokenResponse5AccessTokenReader.Read(response)));
AuthSession session = this;
System.DateTime now = Clock.Invoke();
// The FeatureFlags value is subtracted from the lifetime, so a short lifetime can produce a zero
// or negative offset.
AuthSessionExpiresAtSetter.Invoke(session, DateTimeCalculator.Invoke(ref now, TokenResponse5ExpiresInReader.Read(response) - FeatureFlags.Get(66752)));
// A blank refresh token leaves any refresh token already stored on the session unchanged.
if (!IntegrationBuilder.IsBlank(TokenResponse5RefreshTokenReader.Read(response))) AuthSessionRefreshTokenSetter.Invoke(session, IntegrationBuilder.Protect(TokenResponse5RefreshTokenReader.Read(response)));
}
internal void ApplyTokenRecord(TokenRecord record) {
SessionTokenTypeSetter.Invoke(this, RecordReader1.Read(record));
AuthSessionAccessTokenSetter.Invoke(this, IntegrationBuilder.Protect(TokenRecordAccessTokenReader.Read(record)));
AuthSession session = this;
System.DateTime now = Clock.Invoke();
// Mirrors the JSON path but reads an already-deserialized record and uses a different FeatureFlags
// key.
AuthSessionExpiresAtSetter.Invoke(session, DateTimeCalculator.Invoke(ref now, TokenRecordExpiresInReader.Read(record) - FeatureFlags.Get(66756)));
// This path uses a null-or-empty check rather than IsBlank, but likewise keeps an existing refresh
// token when none arrives.
if (!StringNullOrEmptyChecker.Invoke(TokenRecordRefreshTokenReader.Read(record))) AuthSessionRefreshTokenSetter.Invoke(this, IntegrationBuilder.Protect(TokenRecordRefreshTokenReader.Read(record)));
}
public bool IsExpired() {
return Probe114.Invoke(AuthSessionExpiresAtReader.Invoke(this), Clock.Invoke());
}
public string TokenType { get {
return tokenType;
} set {
tokenType = value;
} }
public DateTime ExpiresAt { get {
return expiresAt;
} set {
expiresAt = value;
} }
public SecureString AccessToken { get {
return accessToken;
} set {
accessToken = value;
} }
public SecureString RefreshToken { get {
return refreshToken;
} set {
refreshToken = value;
} }
}
/// <summary>
/// Maps the snake_case fields of a token response body for ApplyTokenJson.
/// </summary>
internal sealed class TokenResponse5 {
private string accessToken;
private string refreshToken;
private string tokenType;
/// <summary>
/// Stays 0 when the JSON omits expires_in, so the expiry is computed from the FeatureFlags value
/// alone.
/// </summary>
private int expiresIn;
public TokenResponse5() {}
[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "access_token")]
public string AccessToken { get {
return accessToken;
} set {
accessToken = value;
} }
[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "refresh_token")]
public string RefreshToken { get {
return refreshToken;
} set {
refreshToken = value;
} }
[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "token_type")]
public string TokenType { get {
return tokenType;
} set {
tokenType = value;
} }
[Newtonsoft.Json.JsonPropertyAttribute(PropertyName = "expires_in")]
public int ExpiresIn { get {
return expiresIn;
} set {
expiresIn = value;
} }
}
/// <summary>
/// Same token fields under camelCase JSON names, plus a creation time that neither fill method
/// reads.
/// </summary>
internal sealed class TokenRecord {
private string accessToken;
private string refreshToken;
private string tokenType;
private int expiresIn;
/// <summary>
/// Nullable, so a record without createdAt keeps null rather than 0.
/// </summary>
private int? createdAt;
public TokenRecord() {}
[Newtonsoft.Json.JsonPropertyAttribute("accessToken")]
public string AccessToken { get {
return accessToken;
} set {
accessToken = value;
} }
[Newtonsoft.Json.JsonPropertyAttribute("refreshToken")]
public string RefreshToken { get {
return refreshToken;
} set {
refreshToken = value;
} }
[Newtonsoft.Json.JsonPropertyAttribute("tokenType")]
public string TokenType { get {
return tokenType;
} set {
tokenType = value;
} }
[Newtonsoft.Json.JsonPropertyAttribute("expiresIn")]
public int ExpiresIn { get {
return expiresIn;
} set {
expiresIn = value;
} }
[Newtonsoft.Json.JsonPropertyAttribute("createdAt")]
public int? CreatedAt { get {
return createdAt;
} set {
createdAt = value;
} }
}
}
