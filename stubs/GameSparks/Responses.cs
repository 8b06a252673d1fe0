// Stand-in for GameSparks' responses: the fields the callers read from the server's answer.
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
	/// <summary>The answer to a sign-in: registration, user name and password, Facebook or Google.</summary>
	public class AuthenticationResponse : GSTypedResponse
	{
		public string UserId { get { return response.GetString("userId"); } }
		public string DisplayName { get { return response.GetString("displayName"); } }
	}

	public class RegistrationResponse : AuthenticationResponse { }

	public class AccountDetailsResponse : GSTypedResponse
	{
		public string UserId { get { return response.GetString("userId"); } }
		public string DisplayName { get { return response.GetString("displayName"); } }
	}

	public class GetPropertyResponse : GSTypedResponse
	{
		public GSData Property { get { return response.GetGSData("property"); } }
	}

	public class LogEventResponse : GSTypedResponse { }
	public class EndSessionResponse : GSTypedResponse { }
	public class AnalyticsResponse : GSTypedResponse { }

	public class PushRegistrationResponse : GSTypedResponse { }

	public class BuyVirtualGoodResponse : GSTypedResponse { }
}
