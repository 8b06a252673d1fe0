// Stand-in for the game's GameSparks portal settings: a new player's starting record, the game version, and the diamond packs (property PremContent).
namespace GameSparks.Core
{
	/// <summary>
	/// The data file of the stand-in server, kept as JSON text here because Stubs.csproj ships no data files.
	/// NewPlayer is in the shape that Save_Data stores (DatabaseController.SaveToDataBase); Version is what
	/// AccountDetails answers; Properties are answered by GetPropertyRequest.
	/// </summary>
	public static class GSServerData
	{
		public const string Json = @"{
	""Version"": ""1.0"",
	""NewPlayer"": {
		""FacebookID"": """", ""TwitterID"": """", ""GoogleID"": """", ""PlayerID"": """", ""isNewPlayer"": true, ""PlayerName"": """",
		""Level"": 1, ""SkillPoints"": 0, ""TotalSkillPoints"": 0,
		""MaxWorker"": 1, ""MaxEnergy"": 10, ""MaxHealth"": 10, ""DyMaxEnergy"": 10, ""DyMaxHealth"": 10,
		""RealTurretIndex"": 0, ""FakeTurretIndex"": 0, ""ShopIndex"": 0,
		""GoldAmount"": 200, ""DiamondAmount"": 20, ""PurchaseDiamondAmount"": 0, ""EarnDiamondAmount"": 0,
		""CurrentWave"": 1, ""CraftLevel"": 0, ""HammerLevel"": 0, ""InvLevel"": 1, ""VIPLevel"": 0, ""XP"": 0,
		""Fire"": 0, ""Wind"": 0, ""Water"": 0, ""Earth"": 0, ""Light"": 0, ""Dark"": 0,
		""GiftAmount"": 5,
		""LifeTimer"": """", ""EnergyTimer"": """", ""MasterShotTimer"": """",
		""CraftSlotOne"": """", ""CraftSlotTwo"": """", ""CraftSlotThree"": """", ""CraftSlotFour"": """",
		""TodayGift"": [], ""DestroyedBlocks"": [], ""TurretString"": [], ""FakeTurretString"": [], ""PlacedBlocks"": [],
		""InventoryList"": [], ""EquiptList"": [], ""BlockTimers"": [], ""PendingCraftList"": [], ""PaymentID"": [],
		""ClaimedFacebookLogin"": 0, ""ClaimedGoogleLogin"": 0, ""ClaimedFacebookCRE"": 0, ""ClaimedFacebookLikeApp"": 0,
		""VideoAdsTimer"": """", ""VideoAdsCounter"": 0, ""GiftTimer"": """", ""ShareTimer"": """",
		""CraftedBlocks"": 0, ""TurretSold"": 0, ""EarnAchievement"": []
	},
	""Properties"": {
		""PremContent"": {
			""HandfulOfDiamond"": { ""Amount"": 100, ""Price"": ""0.99"", ""Currency"": ""USD"" },
			""SackOfDiamond"": { ""Amount"": 550, ""Price"": ""4.99"", ""Currency"": ""USD"" },
			""PotOfDiamond"": { ""Amount"": 1200, ""Price"": ""9.99"", ""Currency"": ""USD"" },
			""ChestOfDiamond"": { ""Amount"": 2500, ""Price"": ""19.99"", ""Currency"": ""USD"" },
			""VaultOfDiamond"": { ""Amount"": 6500, ""Price"": ""49.99"", ""Currency"": ""USD"" },
			""CastleOfDiamond"": { ""Amount"": 14000, ""Price"": ""99.99"", ""Currency"": ""USD"" },
			""EachDiamond"": { ""USD"": ""0.01"" }
		}
	}
}";
	}
}
