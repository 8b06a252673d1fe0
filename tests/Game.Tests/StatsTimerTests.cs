using System;
using PathologicalGames;
using UnityEngine;
using Xunit;

// Life and energy come back a point each period (10 minutes in the example) of server time, shown by the timer label and the bars.
public class StatsTimerTests : EngineTest
{
	static SaveSystem Save { get { return DatabaseController.Instance.GetSaveSystem; } }
	static bool TimerShown { get { return GuiLabels.Instance.LifeTimer.GetTimerLabel.transform.parent.gameObject.activeSelf; } }

	// The server clock moves on by minutes; the frames let the timers tick.
	static void Later(double minutes)
	{
		Save.ServerTimeStamp = Save.ServerTimeStamp.AddMinutes(minutes);
		EngineHost.Run(1.1f);
	}

	[Fact]
	public void LifeComesBackEachPeriod_AndTheTimerGoesOnFromTheRecord()
	{
		Program.Launch();
		Assert.False(TimerShown);
		Assert.Equal("100", GameObject.Find("Label_Life").GetComponent<UILabel>().text);
		Assert.Equal("100", GameObject.Find("Label_Energy").GetComponent<UILabel>().text);

		// A monster hits the castle for 3 of its 10 life.
		EventInfoList hit = new EventInfoList();
		hit.Add(new EventInfo { name = "MonsterDamage", value = 3 });
		GameObject.Find("Castle").GetComponent<Targetable>().OnHit(hit, new Target());
		EngineHost.Run(1.1f);
		Assert.Equal(7, (int)Save.DyMaxHealth);
		Assert.True(TimerShown);
		Assert.StartsWith("9:5", GuiLabels.Instance.LifeTimer.GetTimerLabel.text);
		Assert.Equal("70", GameObject.Find("Label_Life").GetComponent<UILabel>().text);

		Later(9);
		Assert.Equal(7, (int)Save.DyMaxHealth);
		Later(1);
		Assert.Equal(8, (int)Save.DyMaxHealth);
		Assert.Equal("80", GameObject.Find("Label_Life").GetComponent<UILabel>().text);
		DateTime finish = Convert.ToDateTime(Save.LifeTimer.Split('|')[1]);
		Assert.InRange((finish - Save.ServerTimeStamp).TotalMinutes, 9.9, 10);

		// Energy below its maximum is saved with the record; the next run starts its timer and goes on with the life timer.
		Save.DyMaxEnergy = 9;
		Save.SaveAll();
		EngineHost.Run(1f);
		Relaunch();
		Program.Launch();
		Assert.Equal(8, (int)Save.DyMaxHealth);
		Assert.True(GuiLabels.Instance.LifeTimer.isAlreadyStarted);
		Assert.True(TimerShown);
		Assert.False(string.IsNullOrEmpty(Save.EnergyTimer));

		Later(Math.Ceiling((finish - Save.ServerTimeStamp).TotalMinutes));
		Assert.Equal(9, (int)Save.DyMaxHealth);
		Assert.Equal(10, (int)Save.DyMaxEnergy);
		Assert.Equal(string.Empty, Save.EnergyTimer);
		Later(10);
		Assert.Equal(10, (int)Save.DyMaxHealth);
		Assert.Equal(string.Empty, Save.LifeTimer);
		Assert.False(TimerShown);
	}
}
