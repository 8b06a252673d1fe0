// Stand-in for GameSparks' typed request and response bases: fluent setters, Send(callback), HasErrors/Errors/ScriptData.
using System;
using System.Collections.Generic;
using GameSparks.Core;

namespace GameSparks.Api
{
	/// <summary>A request of one kind (its "@class"), sent to the server; the answer comes to the callback on a later frame.</summary>
	public abstract class GSTypedRequest<TRequest, TResponse>
		where TRequest : GSTypedRequest<TRequest, TResponse>
		where TResponse : GSTypedResponse, new()
	{
		protected readonly GSRequestData request = new GSRequestData();
		bool durable;
		int maxQueueSeconds = 5;

		protected GSTypedRequest(string requestClass) { request.AddString("@class", requestClass); }

		public TRequest SetDurable(bool durable) { this.durable = durable; return (TRequest)this; }
		public TRequest SetMaxQueueTimeInSeconds(int seconds) { maxQueueSeconds = seconds; return (TRequest)this; }
		public TRequest SetMaxResponseTimeInSeconds(int seconds) { request.AddNumber("maxResponseTimeInSeconds", seconds); return (TRequest)this; }

		public void Send(Action<TResponse> callback)
		{
			GS.Send((Dictionary<string, object>)request.BaseData, durable, maxQueueSeconds, answer =>
			{
				var response = new TResponse();
				response.response = answer;
				if (callback != null) callback(response);
			});
		}
	}

	/// <summary>The server's answer: Errors holds what went wrong, ScriptData what the server's scripts added.</summary>
	public abstract class GSTypedResponse
	{
		internal GSData response;

		public bool HasErrors { get { return response.ContainsKey("error"); } }
		public GSData Errors { get { return response.GetGSData("error"); } }
		public GSData ScriptData { get { return response.GetGSData("scriptData") ?? new GSData(); } }
	}
}
