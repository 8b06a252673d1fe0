// Stand-in for GameSparks' requests: each names its kind and carries the values its setters add.
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests
{
	public class RegistrationRequest : GSTypedRequest<RegistrationRequest, RegistrationResponse>
	{
		public RegistrationRequest() : base(".RegistrationRequest") { }
		public RegistrationRequest SetDisplayName(string displayName) { request.AddString("displayName", displayName); return this; }
		public RegistrationRequest SetUserName(string userName) { request.AddString("userName", userName); return this; }
		public RegistrationRequest SetPassword(string password) { request.AddString("password", password); return this; }
	}

	public class AuthenticationRequest : GSTypedRequest<AuthenticationRequest, AuthenticationResponse>
	{
		public AuthenticationRequest() : base(".AuthenticationRequest") { }
		public AuthenticationRequest SetUserName(string userName) { request.AddString("userName", userName); return this; }
		public AuthenticationRequest SetPassword(string password) { request.AddString("password", password); return this; }
	}

	public class FacebookConnectRequest : GSTypedRequest<FacebookConnectRequest, AuthenticationResponse>
	{
		public FacebookConnectRequest() : base(".FacebookConnectRequest") { }
		public FacebookConnectRequest SetAccessToken(string accessToken) { request.AddString("accessToken", accessToken); return this; }
		public FacebookConnectRequest SetDoNotLinkToCurrentPlayer(bool value) { request.AddBoolean("doNotLinkToCurrentPlayer", value); return this; }
		public FacebookConnectRequest SetSwitchIfPossible(bool value) { request.AddBoolean("switchIfPossible", value); return this; }
		public FacebookConnectRequest SetSyncDisplayName(bool value) { request.AddBoolean("syncDisplayName", value); return this; }
	}

	/// <summary>
	/// Has no SetDoNotLinkToCurrentPlayer, unlike GameSparks' GooglePlusConnectRequest, so a Google
	/// sign-in here cannot ask not to be linked to the signed-in player.
	/// </summary>
	public class GooglePlusConnectRequest : GSTypedRequest<GooglePlusConnectRequest, AuthenticationResponse>
	{
		public GooglePlusConnectRequest() : base(".GooglePlusConnectRequest") { }
		public GooglePlusConnectRequest SetAccessToken(string accessToken) { request.AddString("accessToken", accessToken); return this; }
		public GooglePlusConnectRequest SetSwitchIfPossible(bool value) { request.AddBoolean("switchIfPossible", value); return this; }
		public GooglePlusConnectRequest SetSyncDisplayName(bool value) { request.AddBoolean("syncDisplayName", value); return this; }
	}

	public class AccountDetailsRequest : GSTypedRequest<AccountDetailsRequest, AccountDetailsResponse>
	{
		public AccountDetailsRequest() : base(".AccountDetailsRequest") { }
	}

	public class EndSessionRequest : GSTypedRequest<EndSessionRequest, EndSessionResponse>
	{
		public EndSessionRequest() : base(".EndSessionRequest") { }
	}

	public class GetPropertyRequest : GSTypedRequest<GetPropertyRequest, GetPropertyResponse>
	{
		public GetPropertyRequest() : base(".GetPropertyRequest") { }
		public GetPropertyRequest SetPropertyShortCode(string shortCode) { request.AddString("propertyShortCode", shortCode); return this; }
	}

	public class AnalyticsRequest : GSTypedRequest<AnalyticsRequest, AnalyticsResponse>
	{
		public AnalyticsRequest() : base(".AnalyticsRequest") { }
		public AnalyticsRequest SetKey(string key) { request.AddString("key", key); return this; }
	}

	public class PushRegistrationRequest : GSTypedRequest<PushRegistrationRequest, PushRegistrationResponse>
	{
		public PushRegistrationRequest() : base(".PushRegistrationRequest") { }
		public PushRegistrationRequest SetPushId(string pushId) { request.AddString("pushId", pushId); return this; }
	}

	/// <summary>Submits a Google Play purchase receipt; the stand-in server refuses every receipt.</summary>
	public class GooglePlayBuyGoodsRequest : GSTypedRequest<GooglePlayBuyGoodsRequest, BuyVirtualGoodResponse>
	{
		public GooglePlayBuyGoodsRequest() : base(".GooglePlayBuyGoodsRequest") { }
		public GooglePlayBuyGoodsRequest SetSignature(string signature) { request.AddString("signature", signature); return this; }
		public GooglePlayBuyGoodsRequest SetSignedData(string signedData) { request.AddString("signedData", signedData); return this; }
		public GooglePlayBuyGoodsRequest SetUniqueTransactionByPlayer(bool value) { request.AddBoolean("uniqueTransactionByPlayer", value); return this; }
	}
}
