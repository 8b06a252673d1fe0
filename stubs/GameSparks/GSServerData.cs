// Stand-in for the game's GameSparks portal settings: reads ServerData.json, shipped in the stand-in's assembly.
using System.IO;

namespace GameSparks.Core
{
	/// <summary>
	/// The data file of the stand-in server: NewPlayer is a new player's record in the shape that Save_Data
	/// stores (DatabaseController.SaveToDataBase); Version is what AccountDetails answers; Properties are
	/// answered by GetPropertyRequest (the diamond packs, PremContent).
	/// </summary>
	public static class GSServerData
	{
		public static string Json
		{
			get
			{
				using (Stream data = typeof(GSServerData).Assembly.GetManifestResourceStream("GameSparks.ServerData.json"))
				using (var reader = new StreamReader(data)) return reader.ReadToEnd();
			}
		}
	}
}
