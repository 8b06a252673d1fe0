/*
 * The bar's onChange drives ProgressStats: its label shows the value as a percent, or tenfold as
 * damage once DisplayDamage is set.
 */
using UnityEngine;
using Xunit;

public class ProgressStatsTests : EngineTest
{
	[Fact]
	public void BarValueShowsAsPercentOrTenfoldDamage()
	{
		ProgressStats stats = null;
		EngineHost.RegisterScene(9, () =>
		{
			GameObject bar = SceneKit.Make("StatsBar", null);
			stats = bar.AddComponent<ProgressStats>();
			stats.StatsBar = bar.AddComponent<UIProgressBar>();
			stats.StatsLabel = SceneKit.Make<UILabel>("StatsLabel", bar.transform);
			stats.StatsBar.onChange.Add(new EventDelegate(stats, "AdjustStatsCounter"));
		});
		EngineHost.LoadScene(9);
		EngineHost.Frame();

		stats.StatsBar.value = 0.35f;
		Assert.Equal("35", stats.StatsLabel.text);

		stats.DisplayDamage = true;
		stats.StatsBar.value = 0.5f;
		// 0.5 times 1000 gives "500".
		Assert.Equal("500", stats.StatsLabel.text);
	}
}
