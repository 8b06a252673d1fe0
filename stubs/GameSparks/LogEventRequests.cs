// Stand-in for the game's event requests that the GameSparks portal generates: one class per event short code, one Set_ per attribute.
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest_Save_Data : GSTypedRequest<LogEventRequest_Save_Data, LogEventResponse>
	{
		public LogEventRequest_Save_Data() : base(".LogEventRequest") { request.AddString("eventKey", "Save_Data"); }
		public LogEventRequest_Save_Data Set_SAVEDATA(GSData value) { request.AddObject("SAVEDATA", value); return this; }
	}

	public class LogEventRequest_WORLD_DATA : GSTypedRequest<LogEventRequest_WORLD_DATA, LogEventResponse>
	{
		public LogEventRequest_WORLD_DATA() : base(".LogEventRequest") { request.AddString("eventKey", "WORLD_DATA"); }
		public LogEventRequest_WORLD_DATA Set_PlayerID(string value) { request.AddString("PlayerID", value); return this; }
	}

	public class LogEventRequest_SEND_GIFT : GSTypedRequest<LogEventRequest_SEND_GIFT, LogEventResponse>
	{
		public LogEventRequest_SEND_GIFT() : base(".LogEventRequest") { request.AddString("eventKey", "SEND_GIFT"); }
		public LogEventRequest_SEND_GIFT Set_ID(string value) { request.AddString("ID", value); return this; }
		public LogEventRequest_SEND_GIFT Set_GIFT(GSData value) { request.AddObject("GIFT", value); return this; }
	}

	public class LogEventRequest_DELETE_MAIL : GSTypedRequest<LogEventRequest_DELETE_MAIL, LogEventResponse>
	{
		public LogEventRequest_DELETE_MAIL() : base(".LogEventRequest") { request.AddString("eventKey", "DELETE_MAIL"); }
		public LogEventRequest_DELETE_MAIL Set_ID(string value) { request.AddString("ID", value); return this; }
	}

	public class LogEventRequest_GET_MAIL : GSTypedRequest<LogEventRequest_GET_MAIL, LogEventResponse>
	{
		public LogEventRequest_GET_MAIL() : base(".LogEventRequest") { request.AddString("eventKey", "GET_MAIL"); }
	}

	public class LogEventRequest_SOCIALCONNECT : GSTypedRequest<LogEventRequest_SOCIALCONNECT, LogEventResponse>
	{
		public LogEventRequest_SOCIALCONNECT() : base(".LogEventRequest") { request.AddString("eventKey", "SOCIALCONNECT"); }
		public LogEventRequest_SOCIALCONNECT Set_SID(GSData value) { request.AddObject("SID", value); return this; }
	}

	public class LogEventRequest_SERVER_TIME : GSTypedRequest<LogEventRequest_SERVER_TIME, LogEventResponse>
	{
		public LogEventRequest_SERVER_TIME() : base(".LogEventRequest") { request.AddString("eventKey", "SERVER_TIME"); }
	}
}
